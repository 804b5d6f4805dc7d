/*
 * On click, asks CoinGift to open this box; if it agrees, hides the box and plays particles.
 */
using UnityEngine;

public class BoxGift : MonoBehaviour {

	public CoinGift m_coinGift;
	public ParticleSystem m_particleSystem;

	void OnMouseDown () {
		if(m_coinGift.OpenBox(transform.position)){
			gameObject.SetActive(false);
			m_particleSystem.Play();
		}
	}

}
