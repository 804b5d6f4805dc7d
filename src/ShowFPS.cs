/*
 * Writes the current frame rate into the attached Text every frame, along with the lowest and
 * highest rates seen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowFPS : MonoBehaviour {
		private Text m_textFPS;

		private float m_fActualFPS;
		private float m_fMax = 0;
		private float m_fMin = 1000000.0f;
		private float m_fElapsedTime = 0.0f;

		// Use this for initialization
		void Start () {
				m_textFPS = GetComponent<Text>();
		}
		
		// Update is called once per frame
		void Update () {
				m_fActualFPS = 1.0f/Time.deltaTime;

				// Min and max are only tracked after the first second, so startup frames do not
				// skew them.
				if (m_fElapsedTime>1.0f) {
						m_fMin = Mathf.Min(m_fMin, m_fActualFPS);
						m_fMax = Mathf.Max(m_fMax, m_fActualFPS);
				} else {
						m_fElapsedTime += Time.deltaTime;
				}

				m_textFPS.text = "FPS:" + m_fActualFPS + " min:" + m_fMin + " max:" + m_fMax;
		}
}
