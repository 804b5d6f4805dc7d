/*
 * Plays a flash-and-horn sequence for a waiting car and then sets it running. MakeLights starts
 * the sequence at state 0, Update advances one state per step, and state 4 calls Run and disables
 * the component.
 */
using UnityEngine;

public class CarLightBehavior : MonoBehaviour {

	public CarBehavior m_carBehavior;
	public Renderer[] m_rendererLight;
	public AudioSource m_audiosourceClaxon;

	public GameObject m_whiteLight;

	float m_fStepTime = 0.2f;
	float m_fWaitTime = 1;
	float m_fWaitStepTime = 0.2f;

	float m_fElapsedTime;
	int m_iState;

	void Start(){
		m_fStepTime = m_fWaitStepTime;
	}

	/// <summary>
	/// States 0 and 2 light up and sound the horn, and 1 and 3 go dark, each 0.2 s apart. State 3
	/// sets a 1 s step, so Run comes about 0.2×4+1 = 1.8 s after MakeLights.
	/// </summary>
	void Update(){
		m_fElapsedTime += Time.deltaTime;
		if(m_fElapsedTime > m_fStepTime){
			switch (m_iState){
			case 0:
				m_rendererLight[0].enabled = true;
				m_rendererLight[1].enabled = true;
				m_whiteLight.SetActive(true);
				m_audiosourceClaxon.Play();
				break;
			case 1:
				m_rendererLight[0].enabled = false;
				m_rendererLight[1].enabled = false;
				m_whiteLight.SetActive(false);
				break;
			case 2:
				m_rendererLight[0].enabled = true;
				m_rendererLight[1].enabled = true;
				m_audiosourceClaxon.Play();
				m_whiteLight.SetActive(true);
				break;
			case 3:
				m_rendererLight[0].enabled = false;
				m_rendererLight[1].enabled = false;
				m_whiteLight.SetActive(false);
				m_fStepTime = m_fWaitTime;
				break;
			case 4:
				m_carBehavior.Run();
				enabled = false;
				break;
			default:
				MakeLights();
				break;
			}
			m_fElapsedTime = 0;
			m_iState++;
		}
	}

	public void MakeLights(){
		// Restarts only when idle, so repeated calls during a sequence don't reset it.
		if(!enabled){
			enabled = true;
			m_fElapsedTime = 0;
			m_iState = 0;
			m_fStepTime = m_fWaitStepTime;
		}
	}
}
