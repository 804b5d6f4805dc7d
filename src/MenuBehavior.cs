using UnityEngine;
using ChartboostSDK;

public class MenuBehavior : MonoBehaviour {

  public GameObject m_rewardedVideo;
  public GameObject m_coinGift;
  public GameObject m_carPrize;
  int m_iTime;

  void Start () {
    m_iTime = System.DateTime.Now.Second + 60 * System.DateTime.Now.Minute + 3600 * System.DateTime.Now.Hour + 86400 * System.DateTime.Now.Day;

    // Uses the same seconds-in-month scale as ResetTime, so the comparison can misfire across
    // month ends.
    m_coinGift.SetActive(m_iTime >= Global.GetTime());
    m_carPrize.SetActive(Global.CanBuy(100));

    if (Chartboost.hasRewardedVideo(CBLocation.Rewarded)) {
      m_rewardedVideo.SetActive(true);
    }
    else {
      Chartboost.cacheRewardedVideo(CBLocation.Rewarded);
      m_rewardedVideo.SetActive(false);
    }
  }

  void Update () {
    // Only rechecked while hidden; once shown, a panel stays on until something else hides it.
    if (!m_coinGift.activeSelf) {
      m_iTime = System.DateTime.Now.Second + 60 * System.DateTime.Now.Minute + 3600 * System.DateTime.Now.Hour + 86400 * System.DateTime.Now.Day;
      m_coinGift.SetActive(m_iTime >= Global.GetTime());
    }
    if (!m_carPrize.activeSelf) {
      m_carPrize.SetActive(Global.CanBuy(100));
    }
    
    if (Chartboost.hasRewardedVideo(CBLocation.Rewarded)) {
      m_rewardedVideo.SetActive(true);
    }
    else {
      m_rewardedVideo.SetActive(false);
    }
  }
}
