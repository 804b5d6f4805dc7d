/*
 * Pools m_InitialCar cars for one road, each from a random prefab, placed by Setup. CreateNextCar
 * walks the pool round-robin and resets the next car only if it is disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarCreator : MonoBehaviour {

	public Transform[] m_carModels;
	public int m_idRoad;
	public int m_InitialCar = 10;

	List<CarBehavior> m_lCarBehavior;
	int m_iCarPointer;

	private void Awake(){
		m_lCarBehavior = new List<CarBehavior>();
		for(int i=0; i<m_InitialCar; i++){
			m_lCarBehavior.Add(Instantiate(m_carModels[Random.Range(0, m_carModels.Length)]).GetComponent<CarBehavior>());
			m_lCarBehavior[i].transform.parent = transform;
			m_lCarBehavior[i].Setup(i, m_idRoad);
		}
	}

	public void CreateNextCar(){
		// A car still in use is skipped, yet the pointer advances anyway: with 10 cars, index 9
		// wraps to 0.
		if(!m_lCarBehavior[m_iCarPointer].enabled){
			m_lCarBehavior[m_iCarPointer].Reset();
		}
		else{
			if(MainGameSceneBehavior.IsPlaying()){
				Debug.Log("ERROR AT CREATE CAR:" + m_iCarPointer + " at creator:" + m_idRoad);
			}
		}
		m_iCarPointer = (m_iCarPointer + 1) % m_lCarBehavior.Count;
	}

}
