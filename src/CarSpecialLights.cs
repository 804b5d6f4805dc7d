/*
 * Cycles through m_lightList with one light on at a time, advancing every m_waitingTime seconds.
 */
using UnityEngine;

public class CarSpecialLights : MonoBehaviour {

	public GameObject[] m_lightList;
	public float m_waitingTime = 0.5f;

	float m_fElapsedTime;
	int m_iPointer;

	/// <summary>
	/// Only the first light stays on, which matches the starting pointer of 0.
	/// </summary>
	void Start(){
		for(int i=1; i<m_lightList.Length; i++){
			m_lightList[i].SetActive(false);
		}
	}

	void Update(){
		m_fElapsedTime += Time.deltaTime;
		if(m_fElapsedTime > m_waitingTime){
			m_lightList[m_iPointer].SetActive(false);
			m_iPointer = (m_iPointer + 1) %m_lightList.Length;
			m_lightList[m_iPointer].SetActive(true);
			m_fElapsedTime = 0;
		}
	}

}
