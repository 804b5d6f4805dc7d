/*
 * Sets Time.timeScale and loads a named scene, either when Change is called or after a delay in
 * automatic mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour {
		public bool m_automaticChange = false;

		public string m_nextScene = "NextSceneName";

		public float m_newTimeScale = 1.0f;

		public float m_timeAutomaticChange = 2.0f;
		private float m_fElapsedTime = 0.0f;

		// Use this for initialization
		void Start () {
				// Disabling the component stops Update, so the timer only runs in automatic mode.
				this.enabled = m_automaticChange;
		}

		// Update is called once per frame
		void Update () {
				m_fElapsedTime += Time.deltaTime;
				if (m_fElapsedTime > m_timeAutomaticChange) {
						Change();
						// A large negative value keeps the timer from calling Change again.
						m_fElapsedTime = -10000;
				}
		}

		public void Change() {
				Time.timeScale = m_newTimeScale;
				SceneManager.LoadScene(m_nextScene);
		}
}
