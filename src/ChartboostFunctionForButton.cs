/*
 * Shows a Chartboost rewarded video on request and adds 100 coins when it completes. A pressed
 * flag makes only videos started here pay out. If no video is cached, it requests one and hides
 * this object.
 */
using UnityEngine;
using ChartboostSDK;

public class ChartboostFunctionForButton : MonoBehaviour {
		private bool m_bPressed = false;

		void Start () {
				Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
				Chartboost.didClickRewardedVideo += didClickRewardedVideo;
		}

		public void ShowRewarded() {
				if (Chartboost.hasRewardedVideo(CBLocation.Rewarded)) {
						Global.LogEventGA("Ads", "RewardedVideo", string.Empty, 0);
						Chartboost.showRewardedVideo(CBLocation.Rewarded);
						m_bPressed = true;
				} else {
						Chartboost.cacheRewardedVideo(CBLocation.Rewarded);
						this.gameObject.SetActive(false);
				}
		}

		void didCompleteRewardedVideo(CBLocation location, int reward ){
				// The flag limits the reward to one per press and is cleared once the reward is
				// paid.
				if (m_bPressed) {
						Global.AddCoins(100);
						Global.LogEventGA("Ads", "RewardedVideoShowed", string.Empty, 0);
						Chartboost.cacheRewardedVideo(CBLocation.Rewarded);
						m_bPressed = false;
				}
		}

		void didClickRewardedVideo(CBLocation location){
				Global.LogEventGA("Ads", "RewardedVideoclicked", string.Empty, 0);
		}
}
