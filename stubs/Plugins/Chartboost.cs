// Stand-in for the Chartboost ads SDK: a cache call makes an ad ready at its location when the ad
// network has ads to give; a show call uses it up and raises the SDK's events. Nothing is fetched
// or displayed.
using System;
using System.Collections.Generic;

namespace ChartboostSDK {

  public enum CBLocation { Default, Video, Rewarded }

  public static class Chartboost {
    /// <summary>
    /// Whether the ad network has ads to give; the host or a test may turn it off.
    /// </summary>
    public static bool s_bFill = true;
    /// <summary>
    /// The ads ready, by kind and location; none when the app starts.
    /// </summary>
    public static HashSet<string> s_ready = new HashSet<string>();
    static string s_sShownKind;
    static CBLocation s_shownLocation;
    static bool s_bVideoPlaying;

    public static event Action<CBLocation> didDisplayInterstitial;
    public static event Action<CBLocation> didClickInterstitial;
    public static event Action<CBLocation, int> didCompleteRewardedVideo;
    public static event Action<CBLocation> didClickRewardedVideo;

    public static void cacheInterstitial(CBLocation location) { Cache("Interstitial", location); }
    public static bool hasInterstitial(CBLocation location) { return s_ready.Contains("Interstitial " + location); }
    public static void cacheRewardedVideo(CBLocation location) { Cache("Video", location); }
    public static bool hasRewardedVideo(CBLocation location) { return s_ready.Contains("Video " + location); }

    public static void showInterstitial(CBLocation location) {
      if (Show("Interstitial", location)) {
        didDisplayInterstitial?.Invoke(location);
      }
    }

    /// <summary>
    /// The video plays until the host's next frame ends it.
    /// </summary>
    public static void showRewardedVideo(CBLocation location) {
      s_bVideoPlaying = Show("Video", location) || s_bVideoPlaying;
    }

    /// <summary>
    /// For the host, after each frame: a video being shown plays to its end.
    /// </summary>
    public static void endVideo() {
      if (s_bVideoPlaying) {
        s_bVideoPlaying = false;
        didCompleteRewardedVideo?.Invoke(s_shownLocation, 1);
      }
    }

    /// <summary>
    /// For the host: a tap on the ad shown last.
    /// </summary>
    public static void clickAd() {
      if (s_sShownKind == "Video") {
        didClickRewardedVideo?.Invoke(s_shownLocation);
      }
      else if (s_sShownKind != null) {
        didClickInterstitial?.Invoke(s_shownLocation);
      }
    }

    static void Cache(string sKind, CBLocation location) {
      if (s_bFill) {
        s_ready.Add(sKind + " " + location);
      }
    }

    static bool Show(string sKind, CBLocation location) {
      if (!s_ready.Remove(sKind + " " + location)) {
        return false;
      }
      s_sShownKind = sKind;
      s_shownLocation = location;
      return true;
    }
  }
}
