/*
 * Reports a screen view on Start or on demand, using the configured name or, when it is empty, the
 * active scene's name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LogScreen : MonoBehaviour {
    public string m_nameScene;

    // Use this for initialization
    void Start () {
				Log();
		}
		    
    public void Log() {
      if (!m_nameScene.Equals(string.Empty)) {
      		Global.LogScreenGA(m_nameScene);
      } else {
      		Global.LogScreenGA(SceneManager.GetActiveScene().name);
      }
    }
}
