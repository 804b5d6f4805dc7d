/*
 * Runs a three-box prize. Each OpenBox call while boxes remain rolls a coin amount, shows it at
 * the box, adds it through Global.AddCoins and updates the prompt. After the last box it shows the
 * total, logs an event and activates m_back. Once the boxes are used up it returns false, and
 * BoxGift then keeps the box visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinGift : MonoBehaviour {

	public GameObject m_back;
	public Text[] m_textCoin;
	public Text m_textName;
	public Text m_textComment;

	public AudioSource[] m_audioSourceList;

	/// <summary>
	/// Counts down the boxes left and picks the text slot m_iCounter-1, so the first box uses slot
	/// 2.
	/// </summary>
	int m_iCounter = 3;
	int m_iCoins;
	int m_iTotalCoins;

	bool m_bBigPrize = true;

	// Use this for initialization
	void Start () {
		m_iTotalCoins = 0;
		Global.ResetTime();
	}

	public bool OpenBox( Vector3 v3Position ) {
		if(m_iCounter > 0){
			SetCoins();
			m_textCoin[m_iCounter-1].transform.localPosition = v3Position;
			m_textCoin[m_iCounter-1].text = "" + m_iCoins;
			m_textCoin[m_iCounter-1].enabled = true;
			m_iCounter--;
			m_iTotalCoins += m_iCoins;
			
			Global.AddCoins( m_iCoins );
			m_textComment.text = "You earn " + m_iCoins + " coins";

			if(m_iCounter > 1){
				m_textName.text = "Open " + m_iCounter + " boxes";
			}
			else {
				if(m_iCounter > 0){
					m_textName.text = "Open 1 more box";
				}
				else {
					m_textName.text = "" + m_iTotalCoins + " earned coins";
					Global.LogEventGA("Game", "CoinPrize", "" + m_iTotalCoins, m_iTotalCoins);
					m_back.SetActive(true);
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Rolls 0 to 99: 0 gives 100 (75 if m_bBigPrize is off), 1–2 give 75, 3–9 give 50, 10–24 give
	/// 40, 25–64 give 25, 65–89 give 10 and 90–99 give 0. Each amount plays its own clip, from
	/// index 6 down to 0.
	/// </summary>
	void SetCoins(){
		int iRandom = Random.Range(0,100);
		if(iRandom < 1){
			if(m_bBigPrize){
				m_iCoins = 100;
				m_audioSourceList[6].Play();
			}
			else{
				m_iCoins = 75;
				m_audioSourceList[5].Play();
			}
		}
		else{
			if(iRandom < 3){
				m_iCoins = 75;
				m_audioSourceList[5].Play();
			}
			else{
				if(iRandom < 10){
					m_iCoins = 50;
					m_audioSourceList[4].Play();
				}
				else{
					if(iRandom < 25){
						m_iCoins = 40;
						m_audioSourceList[3].Play();
					}
					else{
						if(iRandom < 65){
							m_iCoins = 25;
							m_audioSourceList[2].Play();
						}
						else{
							if( iRandom < 90){
								m_iCoins = 10;
								m_audioSourceList[1].Play();
							}
							else{
								m_iCoins = 0;
								m_audioSourceList[0].Play();
							}
						}
					}
				}
			}
		}
		
	}
}
