/*
 * Clears saved data and logs a reset event. It then loads the tutorial scene if enabled and
 * Global.RunTutorial returns true, otherwise the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonReset : MonoBehaviour {
		public string m_menuScene = "Menu";
		public string m_tutorialScene = "Tutorial";

		public bool m_bTutorial = true;

		public void Switch() {
				Global.ResetData();
				Global.LogEventGA("System", "Reset", string.Empty, 0);
				if (m_bTutorial && Global.RunTutorial()) {
						SceneManager.LoadScene(m_tutorialScene);
				} else {
						SceneManager.LoadScene(m_menuScene);
				}
		}
}
