/*
 * A pooled coin: Show marks it in use and places it 8 to 40 units ahead of a car creator. A car
 * touching it during play collects it; touching another coin only frees it.
 */
using UnityEngine;

public class CoinBehavior : MonoBehaviour {

	public GameObject m_graphic;
	public AudioSource m_audioSource;

	bool m_bInUse;

	float m_fMinDistance = 8;
	float m_fMaxDistance = 40;

	public bool IsFree(){
		return !m_bInUse;
	}

	public void Show( Transform tCreator ){
		GetComponent<Collider>().enabled = true;
		m_graphic.SetActive(true);
		m_bInUse = true;
		transform.position = tCreator.position + tCreator.forward*Random.Range(m_fMinDistance, m_fMaxDistance);
	}

	/// <summary>
	/// Both branches clear m_bInUse, so CoinsCreator can show the coin again.
	/// </summary>
	private void OnTriggerEnter( Collider c ){
		if(c.tag == Global.LABEL_TAG_CAR && MainGameSceneBehavior.IsPlaying()){
			GetComponent<Collider>().enabled = false;
			m_graphic.SetActive(false);
			m_bInUse = false;
			m_audioSource.Play();
			MainGameSceneBehavior.CollectCoin();
		}
		if(c.tag == Global.LABEL_TAG_COIN){
			GetComponent<Collider>().enabled = false;
			m_graphic.SetActive(false);
			m_bInUse = false;
		}
	}

}
