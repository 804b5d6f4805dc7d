/*
 * Decides which menu offers to show: the coin gift once the saved gift time is reached, the car
 * prize when the balance is at least 100, and the rewarded video when Chartboost has one ready.
 */
using UnityEngine;
using ChartboostSDK;

public class MenuBehavior : MonoBehaviour {

  public GameObject m_rewardedVideo;
  public GameObject m_coinGift;
  public GameObject m_carPrize;
  int m_iTime;

  void Start () {
    m_iTime = (int)(System.DateTime.Now - new System.DateTime(2000, 1, 1)).TotalSeconds;

    // Uses the same seconds-since-2000 scale as ResetTime.
    m_coinGift.SetActive(m_iTime >= Global.GetTime());
    m_carPrize.SetActive(Global.CanBuy(100));

    if (Chartboost.hasRewardedVideo(CBLocation.Rewarded)) {
      m_rewardedVideo.SetActive(true);
    }
    else {
      // Requests a video so that a later check in Update can find one ready.
      Chartboost.cacheRewardedVideo(CBLocation.Rewarded);
      m_rewardedVideo.SetActive(false);
    }
  }

  void Update () {
    // Only hidden offers are checked again, so once shown they stay visible while this menu runs.
    if (!m_coinGift.activeSelf) {
      m_iTime = (int)(System.DateTime.Now - new System.DateTime(2000, 1, 1)).TotalSeconds;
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
