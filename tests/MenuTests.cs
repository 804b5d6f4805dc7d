/*
 * Checks start-up, the splash and the menu: what launch loads from saved values, how long the
 * splash lasts and whether it picks the tutorial or the menu, which menu buttons show, rewarded
 * videos, the music toggle, reset, scene buttons, analytics logging, camera framing modes, and the
 * menu's blinking lamps and logo animation. Game.Run(null) relaunches the app while keeping saved
 * values, so several tests change something and relaunch to see that it sticks.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests {

  static bool Shown(string sPath) {
    // Uses activeInHierarchy, so an object under a hidden parent counts as hidden.
    return Host.Find(sPath).activeInHierarchy;
  }

  [Fact]
  public void StartUpLoadsWhatWasSavedCachesAdsAndLogsTheScreen() {
    Game.Start(1, 120);
    Game.Run("wait 2.1\npress Music");
    // Music is switched off and the app relaunched; within a tenth of a second the splash is
    // logged again, and the music volume of -80, the 120 coins and both cached ads are in place.
    Assert.Contains("Analytics screen: Splash", Game.Run(null) + Game.Run("wait 0.1"));
    Game.Get<RunOnInit>("Init").m_audioMixer.GetFloat("MusicVolume", out float fMusic);
    Assert.Equal(-80f, fMusic);
    Assert.True(Global.CanBuy(120) && !Global.CanBuy(121));
    Assert.True(Chartboost.hasInterstitial(CBLocation.Video) && Chartboost.hasInterstitial(CBLocation.Default));
  }

  [Fact]
  public void SplashOpensTheTutorialOnAFirstRunThenTheMenu() {
    Game.Start(0);
    // The splash lasts about two seconds: at 1.9 s it is still showing, and at 2.1 s a first run
    // reaches the tutorial while a finished tutorial reaches the menu.
    Game.Run("wait 1.9");
    Assert.Equal("Splash", SceneManager.GetActiveScene().name);
    Game.Run("wait 0.2");
    Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
    Game.Start(1);
    Game.Run("wait 2.1");
    Assert.Equal("Menu", SceneManager.GetActiveScene().name);
  }

  [Fact]
  public void MenuShowsTheGiftWhenDueTheLotteryWith100CoinsAndTheVideoWhenReady() {
    Game.Start(1, 99);
    Game.Run("wait 2.2");
    // With 99 coins the lottery is hidden; one more coin reaches 100, and clearing the cached ads
    // hides the Video button within 0.1 s.
    Assert.True(Shown("Gift") && Shown("Video") && !Shown("Lottery"));
    Global.AddCoins(1);
    Global.ResetTime();
    Chartboost.s_ready.Clear();
    Game.Run("wait 0.1");
    Assert.True(Shown("Gift") && !Shown("Video") && Shown("Lottery"));
    // After a relaunch the gift is no longer shown.
    Game.Run(null);
    Game.Run("wait 2.2");
    Assert.False(Shown("Gift"));
    // Stored late last month, the gift is due early this month.
    System.DateTime late = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1).AddMinutes(-1);
    // NextTime counts seconds from the base date in the code; adding 300 s to one minute before
    // this month puts the due time four minutes into the month.
    PlayerPrefs.SetInt("NextTime", (int)(late - new System.DateTime(2000, 1, 1)).TotalSeconds + 300);
    Game.Run(null);
    Game.Run("wait 2.2");
    Assert.True(Shown("Gift"));
  }

  [Fact]
  public void RewardedVideoPays100CoinsOnceAndIsCachedAgain() {
    Game.Start(1, 0);
    Game.Run("wait 2.1");
    Chartboost.s_ready.Clear();
    // With nothing cached, the press shows no video but gets one cached, so the second press plays
    // it and pays 100 coins.
    Assert.DoesNotContain("Ads/RewardedVideo", Game.Run("press Video"));
    Assert.True(Chartboost.hasRewardedVideo(CBLocation.Rewarded));
    string s = Game.Run("press Video\nad\nwait 0.5");
    Assert.Contains("Analytics event: Ads/RewardedVideoShowed//0", s);
    Assert.Contains("Analytics event: Ads/RewardedVideoclicked//0", s);
    Assert.Equal("100", Game.Get<Text>("Coins").text);
    Assert.True(Shown("Video"));
  }

  [Fact]
  public void MusicButtonSwapsItsSpriteAndSetsTheMixerAndFXFollowsGlobal() {
    Game.Start(1);
    AudioMixer mixer = Game.Get<RunOnInit>("Init").m_audioMixer;
    string s = Game.Run("wait 2.2\npress Music");
    // Each press flips the music state, logs it, swaps the sprite and sets the mixer: -80 when off
    // and -6 when on.
    Assert.Contains("Analytics event: System/Music/false/0", s);
    Assert.Equal("MusicOff", Game.Get<Image>("Music").sprite.name);
    Assert.True(mixer.GetFloat("MusicVolume", out float f) && f == -80);
    Global.SetFXState(false);
    Assert.Contains("Analytics event: System/Sound/false/0", Game.Run("press Music"));
    Assert.Equal("MusicOn", Game.Get<Image>("Music").sprite.name);
    // FX switched off through Global stays at -80 while the music comes back.
    Assert.True(mixer.GetFloat("MusicVolume", out f) && f == -6 && mixer.GetFloat("FXVolume", out f) && f == -80);
  }

  [Fact]
  public void ResetBringsBackAFirstRunThenTheMenuOrTheTutorial() {
    Game.Start(1, 300);
    Game.Run("wait 2.1");
    // With the tutorial flag cleared, reset stays in the menu but still empties coins and asks for
    // the tutorial; the next press opens the tutorial.
    Game.Get<ButtonReset>("Reset").m_bTutorial = false;
    Assert.Contains("Analytics event: System/Reset//0", Game.Run("press Reset"));
    Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    Assert.True(Global.RunTutorial() && !Global.CanBuy(1));
    Game.Run("press Reset");
    Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
  }

  [Fact]
  public void SceneButtonLoadsItsSceneWithItsTimeScaleOrChangesByItself() {
    Game.Start(1);
    // Until stops before the menu's first frame, so the automatic change is set before the scene
    // starts counting; it fires after about two seconds.
    Game.Until("Menu");
    Game.Get<ChangeScene>("Cars").m_automaticChange = true;
    Game.Run("wait 1.9");
    Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    Game.Run("wait 0.2");
    Assert.Equal("Selection", SceneManager.GetActiveScene().name);
    Game.Start(1);
    Game.Run("wait 2.1");
    // The Play button applies its time scale of 0.5 as it loads the crossing scene.
    Game.Get<ChangeScene>("Play").m_newTimeScale = 0.5f;
    Game.Run("press Play");
    Assert.Equal("Cruce", SceneManager.GetActiveScene().name);
    Assert.Equal(0.5f, Time.timeScale);
  }

  [Fact]
  public void AnalyticsGetsScreensAndEventsOrAnErrorWithoutItsComponent() {
    Game.Start(1);
    string s = Game.Run("wait 2.2");
    Assert.Contains("Analytics screen: Splash", s);
    Assert.Contains("Analytics screen: Menu", s);
    Assert.Contains("Analytics event: Menu/Play//0", Game.Run("press Play"));
    Game.Start(1);
    Game.Run("wait 2.1");
    // Without the analytics object, logging a button press prints two errors.
    Global.SetGA(null);
    s = Game.Run("press Play");
    Assert.Contains("Error: GoogleAnalytics = NULL", s);
    Assert.Contains("Error: ERROR en GoogleAnalytics object=null", s);
  }

  [Fact]
  public void CameraKeepsTheVerticalViewStretchesOrKeepsTheRatioWithBars() {
    Game.Start(1);
    Game.Run("wait 2.2");
    CameraHorizontalFOV fov = Game.Get<CameraHorizontalFOV>("Main Camera");
    fov.ChangeCamera(CameraHorizontalFOV.Mode.STRETCH_HORIZONTAL);
    // Stretching gives a 16:9 aspect, and keeping the vertical view brings back the screen's
    // 1080/1920.
    Assert.Equal(16f / 9, Camera.main.aspect);
    fov.ChangeCamera(CameraHorizontalFOV.Mode.KEEP_VERTICAL_FOV);
    Assert.Equal(1080f / 1920, Camera.main.aspect);
    fov.ChangeCamera(CameraHorizontalFOV.Mode.KEEP_ASPECT_RATIO);
    // With no ratio given the band is 16:9: on a 1080 x 1920 screen it is 1080 * 9 / 16 = 607.5
    // high, centred at y = (1920 - 607.5) / 2 = 656.25.
    Assert.Equal((0f, 656.25f, 607.5f), (Camera.main.pixelRect.x, Camera.main.pixelRect.y, Camera.main.pixelRect.height));
    Screen.width = 1920;
    Screen.height = 1080;
    // On a 1920 x 1080 screen, 4:3 gives width 1080 * 4 / 3 = 1440 at x = (1920 - 1440) / 2 = 240;
    // the screen size is put back before the check, which reads the rect already stored.
    fov.ChangeCamera(CameraHorizontalFOV.Mode.KEEP_ASPECT_RATIO, 4, 3);
    Screen.width = 1080;
    Screen.height = 1920;
    Assert.Equal((240f, 0f, 1440f), (Camera.main.pixelRect.x, Camera.main.pixelRect.y, Camera.main.pixelRect.width));
  }

  [Fact]
  public void LightsBlinkAndTheLogoAnimatesInRandomOrSetOrder() {
    Game.Start(1);
    Game.Run("wait 2.1");
    RandomTimeTriggerAnimation logo = Game.Get<RandomTimeTriggerAnimation>("Logo");
    Game.Run("wait 3.1");
    // In random order the trigger is one of the logo's listed names.
    Assert.Contains(Game.Get<Animator>("Logo").m_sLastTrigger, logo.m_triggerNames);
    Assert.True(Shown("Lights/Lamp0"));
    Game.Run(null);
    Game.Until("Menu");
    logo = Game.Get<RandomTimeTriggerAnimation>("Logo");
    // With a fixed order and exactly one second between triggers, Bounce fires at about 1 s and
    // Spin at 2 s, and the lamp switches each time.
    logo.m_randomOrder = false;
    logo.m_minTime = logo.m_maxTime = 1;
    Game.Run("wait 0.9");
    Assert.False(Shown("Lights/Lamp0"));
    Game.Run("wait 0.2");
    Assert.Equal("Bounce", Game.Get<Animator>("Logo").m_sLastTrigger);
    Assert.True(Shown("Lights/Lamp0"));
    Game.Run("wait 1");
    Assert.Equal("Spin", Game.Get<Animator>("Logo").m_sLastTrigger);
    Assert.False(Shown("Lights/Lamp0"));
  }
}
