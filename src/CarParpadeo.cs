/*
 * Flashes the car model white by swapping its renderer material; SetModel must store the renderer
 * and original material first. MakeOne shows white, restores after m_returnTime and disables
 * itself. MakeEternal keeps cycling between white and the normal material.
 */
using UnityEngine;

public class CarParpadeo : MonoBehaviour {

	public Material m_materialWhite;
	public float m_returnTime = 0.2f;
	public float m_toWhiteTime = 1f;

	Material m_materialModelSelected;
	Renderer m_rendererModelSelected;

	float m_fElapsedTime;
	bool m_bEternal;
	bool m_bWhiteTexture;

	void Update(){
		m_fElapsedTime += Time.deltaTime;
		// In eternal mode, with the defaults, white lasts 0.2 s and the normal material 1 s, each
		// phase timed from the last swap.
		if(m_bEternal){
			if(m_bWhiteTexture){
				if(m_fElapsedTime > m_returnTime){
					m_bWhiteTexture = false;
					m_rendererModelSelected.material = m_materialModelSelected;
					m_fElapsedTime = 0;
				}
			}
			else{
				if(m_fElapsedTime > m_toWhiteTime){
					m_bWhiteTexture = true;
					m_rendererModelSelected.material = m_materialWhite;
					m_fElapsedTime = 0;
				}
			}
		}
		else{
			if(m_fElapsedTime > m_returnTime){
				m_rendererModelSelected.material = m_materialModelSelected;
				enabled = false;
				m_fElapsedTime = 0;
			}
		}
	}

	public void SetModel( GameObject model ){
		m_rendererModelSelected = model.transform.GetComponent<Renderer>();
		// Caches the material shown now so each flash can restore it.
		m_materialModelSelected = m_rendererModelSelected.material;
	}

	public void MakeOne(){
		m_fElapsedTime = 0;
		enabled = true;
		m_rendererModelSelected.material = m_materialWhite;
	}
	public void MakeEternal(){
		m_bEternal = true;
		m_bWhiteTexture = true;
		m_fElapsedTime = 0;
		enabled = true;
		m_rendererModelSelected.material = m_materialWhite;
	}
}
