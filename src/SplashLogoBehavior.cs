/*
 * After a set delay, loads the tutorial scene if enabled and Global.RunTutorial returns true,
 * otherwise the menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashLogoBehavior : MonoBehaviour {
		public string m_menuScene = "Menu";
		public string m_tutorialScene = "Tutorial";

		public float m_newTimeScale = 1.0f;

		public float m_timeAutomaticChange = 2.0f;
		private float m_fElapsedTime = 0.0f;

		public bool m_bTutorial = true;

		// Update is called once per frame
		void Update () {
				m_fElapsedTime += Time.deltaTime;
				if (m_fElapsedTime > m_timeAutomaticChange) {
						if (m_bTutorial && Global.RunTutorial()) {
								SceneManager.LoadScene(m_tutorialScene);
						} else {
								SceneManager.LoadScene(m_menuScene);
						}
						// Pushing the timer far negative stops later frames from starting another
						// load.
						m_fElapsedTime = -10000;
				}
		}
}
