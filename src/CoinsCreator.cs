/*
 * Pools one coin per road, parked far behind the origin; SetUp must run before CreateCoin.
 * CreateCoin shows the first free coin ahead of a random road's creator, so no more coins than
 * roads are out at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinsCreator : MonoBehaviour {

	public Transform m_coinPrefab;

	List<CoinBehavior> m_lCoinBehavior;

	Transform[] m_vCarCreators;

	int m_iNumberOfRoads;

	public void SetUp( Transform[] vCarCreators, int iNumberOfRoads ){
		m_vCarCreators = vCarCreators;
		m_iNumberOfRoads = iNumberOfRoads;

		m_lCoinBehavior = new List<CoinBehavior>();
		for(int i=0; i<m_iNumberOfRoads; i++){
			m_lCoinBehavior.Add(Instantiate(m_coinPrefab).GetComponent<CoinBehavior>());
			m_lCoinBehavior[i].transform.parent = transform;
			m_lCoinBehavior[i].transform.name = "Coin" + i;
			m_lCoinBehavior[i].transform.position = Vector3.back*1000;
		}
	}

	/// <summary>
	/// Does nothing if every coin is in use. The road is drawn apart from the coin index, so coin 0
	/// may appear on road 2, and two coins can share a road.
	/// </summary>
	public void CreateCoin(){
		int iPosition = -1;
		bool bContinue = true;
		for(int i=0; bContinue && (i<m_iNumberOfRoads); i++){
			if(m_lCoinBehavior[i].IsFree()){
				bContinue = false;
				iPosition = Random.Range(0, m_iNumberOfRoads);
				m_lCoinBehavior[i].Show(m_vCarCreators[iPosition]);
			}
		}
	}
}
