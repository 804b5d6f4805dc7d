/*
 * On press, shows a Chartboost ad only when the shared game counter is 0, preferring a video
 * interstitial over the default one. It then advances the counter and loads the next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ChartboostSDK;

public class ButtonGameOver : MonoBehaviour {
		public string m_nextScene = "Menu";

		public void PressMe() {
				if (Global.s_iGames==0) {
						if (Chartboost.hasInterstitial(CBLocation.Video)) {
								Global.LogEventGA("Ads", "ShowVideo", string.Empty, 0);
								Chartboost.showInterstitial(CBLocation.Video);
						} else if (Chartboost.hasInterstitial(CBLocation.Default)) {
								Global.LogEventGA("Ads", "ShowInterstitial", string.Empty, 0);
								Chartboost.showInterstitial(CBLocation.Default);
								// After the default ad is shown, a video ad is requested for a
								// later press.
								Chartboost.cacheInterstitial(CBLocation.Video);
						} else {
								Global.LogEventGA("Ads", "No Ads Available", string.Empty, 0);
								Chartboost.cacheInterstitial(CBLocation.Video);
								Chartboost.cacheInterstitial(CBLocation.Default);
						}
				}
				// The counter cycles 0, 1, 2, 0, so an ad is attempted once every three presses.
				Global.s_iGames = (Global.s_iGames+1) % 3;
				SceneManager.LoadScene(m_nextScene);
		}
}
