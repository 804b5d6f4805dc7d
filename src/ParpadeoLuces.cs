/*
 * Blinks a group of objects: on for m_onTime seconds, then off for m_offTime, repeating, with m_on
 * as the starting state; with 1 s each, a full cycle takes 2 s.
 */
using UnityEngine;

public class ParpadeoLuces : MonoBehaviour{

	public GameObject[] m_listGameobjects;
	public float m_offTime = 1f;
	public float m_onTime = 1f;
	public bool m_on;
	private float m_elapsedTime;

	void Start () {
		foreach (GameObject gameobj in m_listGameobjects) {
			gameobj.SetActive(m_on);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		m_elapsedTime = m_elapsedTime + Time.deltaTime;
		
		if (m_on) {
			if (m_elapsedTime >= m_onTime) {
				m_on = false;
				// The timer restarts at zero rather than keeping the overshoot, so each phase can
				// run up to one frame longer than set.
				m_elapsedTime = 0f;
				foreach (GameObject gameobj in m_listGameobjects) {
					gameobj.SetActive (false);
				}
			}
		} 
		else {
			if (m_elapsedTime >= m_offTime) {
				m_on = true;
				m_elapsedTime = 0f;
				foreach (GameObject gameobj in m_listGameobjects) {
					gameobj.SetActive (true);
				}
			}
		}
	}
}
