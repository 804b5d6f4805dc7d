/*
 * Drives whole games of the crossing scene through the command host and checks what the player
 * would see: cars spawning and driving their roads, taps that stop queues, swipes that boost,
 * crashes that end the game, coins, records, pause, ads, the frame counter and siren lights. The
 * helpers find cars by the path pattern Road<r>/Car<i> and count a car as on the road while its
 * CarBehavior is enabled. Each test begins with Game.Start, which clears saved values and seeds
 * the random generator with 1, so spawn order and timings repeat from run to run.
 */
using System.Collections.Generic;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests {

  // A new game, from the menu's Play button.
  static void Play(int iCoins = 0) {
    // The tutorial is marked done so the splash leads to the menu, and 2.1 s of waiting gets past
    // the splash before Play is pressed.
    Game.Start(1, iCoins);
    Game.Run("wait 2.1\npress Play");
  }

  // The cars driving on each road, as the player sees them.
  static List<string>[] Roads() {
    // Checks Car0 to Car9 on each of the four roads; each list keeps index order, so element 0 is
    // the lowest-numbered driving car, which the tests use as the front car of that road.
    return Enumerable.Range(0, 4).Select(r => Enumerable.Range(0, 10).Select(i => "Road" + r + "/Car" + i).Where(s => Game.Get<CarBehavior>(s).enabled).ToList()).ToArray();
  }

  // The first cars of two roads run into each other.
  static string Crash() {
    // Waits in half-second steps until at least two roads have a car, because a crash here needs
    // cars from different roads.
    while (Roads().Count(l => l.Count > 0) < 2) {
      Game.Run("wait 0.5");
    }
    // Returns the command instead of running it, so callers can add more commands to the same run.
    return "collide " + string.Join(" ", Roads().Where(l => l.Count > 0).Take(2).Select(l => l[0]));
  }

  static string Head() {
    // First throws if no road has a driving car, so callers wait a few seconds before calling it.
    return Roads().First(l => l.Count > 0)[0];
  }

  static GameObject Light(string sCar, string sColour) {
    // Each car holds several models and only the shown one is active; the lights are children of
    // that model named with the colour, for example RedLight.
    GameObject model = Game.Get<CarBehavior>(sCar).m_models.First(m => m.activeSelf);
    return Host.Find(sCar + "/" + model.name + "/" + sColour + "Light");
  }

  static float Speed(string sCar) {
    return Game.Get<Rigidbody>(sCar).velocity.magnitude;
  }

  [Fact]
  public void TutorialStepsOnTheTriggerThenTapsAndStartsTheGame() {
    // TutoDone 0 makes the splash open the tutorial, where a single car, Car1, drives along x = -2
    // with speed above 2.
    Game.Start(0);
    Game.Run("wait 2.5");
    Vector3 v = Host.Find("Car1").transform.position;
    Assert.True(v.x == -2 && v.z > -29 && Speed("Car1") > 2);
    // The trigger is entered twice; the panel still opens, and time stays frozen at scale 0 until
    // both taps are done.
    Game.Run("enter TutorialTrigger Car1\nenter TutorialTrigger Car1");
    Assert.True(Host.Find("TutoPanel").activeSelf && !Game.Get<Text>("TutoPanel/TextSwap").enabled);
    Assert.Equal(0, Time.timeScale);
    // The first tap swaps the hint text; the second closes the panel, restores time scale 1 and
    // saves TutoDone.
    Game.Run("touch 500 500 Car1/Click\nrelease");
    Assert.True(Game.Get<Text>("TutoPanel/TextSwap").enabled && !Game.Get<Text>("TutoPanel/TextClick").enabled);
    Game.Run("touch 500 500 Car1/Click\nrelease\nwait 1");
    Assert.False(Host.Find("TutoPanel").activeSelf);
    Assert.True(Time.timeScale == 1 && PlayerPrefs.GetInt("TutoDone", 0) == 1);
    // Afterwards exactly one car is driving: the tutorial car.
    Assert.Single(Roads().SelectMany(l => l));
  }

  [Fact]
  public void CarsComeFasterDriveTheirRoadScoreAtTheExitAndAreReused() {
    Play();
    Game.Run("wait 10");
    int iCars = Roads().Sum(l => l.Count);
    string sCar = Head();
    CarBehavior car = Game.Get<CarBehavior>(sCar);
    // The velocity points along the road's forward axis, compared as unit vectors.
    Assert.True(Vector3.Distance(Game.Get<Rigidbody>(sCar).velocity.normalized, car.transform.parent.forward) < 0.01f);
    Assert.Contains(car.m_models.Take(3), m => m.activeSelf);
    // sCar[4] is the road digit of the path, so Road2/Car5 gives Exit2.
    Game.Run("enter Exit" + sCar[4] + " " + sCar + "\ncollide Exit" + sCar[4] + " " + sCar);
    Assert.Equal("1", Game.Get<Text>("Cars").text);
    // A scored car is disabled and parked far behind its road, below local z -990, ready to be
    // reused.
    Assert.True(!car.enabled && car.transform.localPosition.z < -990);
    Game.Run("wait 10");
    // Ten seconds later more than three times as many cars are driving, so spawning speeds up.
    Assert.True(Roads().Sum(l => l.Count) > 3 * iCars);
    Game.Run("wait 10");
    // By 20 s the parked car has been sent onto its road again.
    Assert.True(car.enabled && car.transform.localPosition.z > 0);
  }

  [Fact]
  public void TapStopsACarAndItsQueueAndASecondTapRestartsThem() {
    Play();
    Game.Run("wait 6");
    List<string> l = Roads().First(r => r.Count > 1);
    GameObject model = Game.Get<CarBehavior>(l[0]).m_models.First(m => m.activeSelf);
    // Entering the second car's Detector links it behind the first, so stopping the front car also
    // halts the one behind it.
    Game.Run("enter " + l[1] + "/Detector " + l[0] + "\ntouch 500 500 " + l[0] + "/Click\nrelease");
    // The tap briefly sets the model's material to one named White; half a second later the
    // material carries the model's name again.
    Assert.Equal("White", model.GetComponent<Renderer>().sharedMaterial.name);
    Assert.True(Light(l[0], "Red").activeSelf);
    Game.Run("wait 0.5");
    Assert.Equal(model.name, model.GetComponent<Renderer>().sharedMaterial.name);
    Assert.True(Speed(l[0]) < 0.1f && Speed(l[1]) < 0.1f);
    // A second tap clears the red light and both cars get back above speed 2.
    Game.Run("touch 500 500 " + l[0] + "/Click\nrelease\nwait 0.5");
    Assert.False(Light(l[0], "Red").activeSelf);
    Assert.True(Speed(l[0]) > 2 && Speed(l[1]) > 2);
  }

  [Fact]
  public void SidewaysSwipeDropsTheTapAndForwardSwipeBoostsForASecond() {
    Play();
    Game.Run("wait 3");
    string sCar = Head();
    CarBehavior car = Game.Get<CarBehavior>(sCar);
    float fSpeed = Speed(sCar);
    // The car's forward, scaled to 100 pixels, serves as a screen drag because world x and z map
    // to screen x and y; (f.z, -f.x) has the same length turned a quarter turn, which makes it
    // sideways.
    Vector3 f = car.transform.forward * 100;
    string sForward = "\ndrag " + (500 + f.x) + " " + (500 + f.z);
    Game.Run("touch 500 500 " + sCar + "/Click\ndrag " + (500 + f.z) + " " + (500 - f.x) + sForward + "\nrelease");
    // After the sideways move, the later forward move gives no boost: the car ends stopped, with
    // no turbo sound and no yellow light.
    Assert.False(!car.GetStop() || car.m_audiosourceTurbo.isPlaying || Light(sCar, "Yellow").activeSelf);
    Game.Run("touch 500 500 " + sCar + "/Click" + sForward + "\nrelease\nwait 0.5");
    // A plain forward swipe plays the turbo sound, lights yellow and gives more than 2.5 times the
    // earlier speed.
    Assert.True(car.m_audiosourceTurbo.isPlaying && Light(sCar, "Yellow").activeSelf && Speed(sCar) > 2.5f * fSpeed);
    Game.Run("wait 1.5");
    Assert.False(Light(sCar, "Yellow").activeSelf);
    // Two seconds after the swipe, the speed matches the earlier speed to one decimal place.
    Assert.Equal(fSpeed, Speed(sCar), 1);
  }

  [Fact]
  public void AStoppedHeadCarWaitsThenFlashesAndHonksTwiceAndDrivesOn() {
    Play();
    Game.Run("wait 3");
    string sCar = Head();
    CarBehavior car = Game.Get<CarBehavior>(sCar);
    // A tap stops the front car, and 1.1 s later it has not honked yet.
    Game.Run("touch 500 500 " + sCar + "/Click\nrelease\nwait 1.1");
    Assert.False(car.m_audiosourceClaxon.isPlaying);
    bool[] vWhite = new bool[3];
    // Samples at 1.3, 1.5 and 1.7 s show the white light on, off, on.
    for (int i = 0; i < 3; ++i) {
      Game.Run("wait 0.2");
      vWhite[i] = Light(sCar, "White").activeSelf;
    }
    Assert.Equal(new bool[] { true, false, true }, vWhite);
    Assert.True(car.m_audiosourceClaxon.isPlaying && car.GetStop());
    Game.Run("wait 1.5");
    // By 3.2 s the car drives on by itself and its light blinker is disabled.
    Assert.False(car.GetStop() || car.m_carLightBehavior.enabled || Speed(sCar) < 2);
  }

  [Fact]
  public void CarsOfDifferentRoadsCrashOnceAndEndTheGame() {
    Play();
    Game.Run("wait 6");
    List<string> l = Roads().First(r => r.Count > 1);
    string sOther = Roads().First(r => r.Count > 0 && r[0][4] != l[0][4])[0];
    // A crash between the linked cars of the same road does not end the game.
    Game.Run("enter " + l[1] + "/Detector " + l[0] + "\ncollide " + l[0] + " " + l[1]);
    Assert.False(Host.Find("GameOverPanel").activeSelf);
    // A crash with a car of another road does end it; one second later the panel shows the 6
    // seconds played, and the session stats are logged.
    string sOut = Game.Run("collide " + l[0] + " " + sOther + "\nwait 1");
    Assert.True(Host.Find("GameOverPanel").activeSelf);
    Assert.Equal("Time: 6 seconds", Game.Get<Text>("GameOverPanel/Time").text);
    Assert.Equal("Earned coins: 0", Game.Get<Text>("Coins").text);
    Assert.Equal("GameOver", Game.Get<Animator>("Main Camera").m_sLastTrigger);
    Assert.Contains("Game/SessionCars/0/0", sOut);
    Assert.Contains("Game/SessionTime/6/6", sOut);
    CarBehavior wreck = Game.Get<CarBehavior>(sOther), back = Game.Get<CarBehavior>(l[1]);
    // Only the car hit from the other road plays the hit sound and particles and blinks; the car
    // behind stays stopped and silent.
    Assert.True(wreck.m_audiosourceHit.isPlaying && wreck.m_particleSystem.isPlaying && wreck.GetComponent<CarParpadeo>().enabled);
    Assert.True(Speed(l[1]) < 0.1f && !back.m_audiosourceHit.isPlaying);
    // A later crash still plays its sound but logs no second session.
    sOut = Game.Run("collide " + l[1] + " " + sOther);
    Assert.True(back.m_audiosourceHit.isPlaying);
    Assert.DoesNotContain("Session", sOut);
  }

  [Fact]
  public void AHigherScoreIsANewRecordAndIsKept() {
    Play();
    Game.Run("wait 6");
    string sCar = Head();
    // Scoring one car before the crash gives a score of 1, higher than the stored 0.
    Game.Run("enter Exit" + sCar[4] + " " + sCar + "\n" + Crash());
    Assert.Equal("New record: 1", Game.Get<Text>("GameOverPanel/Record").text);
    Game.Run("press GameOverPanel/Retry");
    // The next game scores nothing, so 1 stays the record and is no longer shown as new.
    Game.Run(Crash());
    Assert.Equal("Record: 1", Game.Get<Text>("GameOverPanel/Record").text);
  }

  [Fact]
  public void CarsCollectCoinsTouchingCoinsClearAndNoneAfterGameOver() {
    // Starts with 5 saved coins.
    Play(5);
    Game.Run("wait 8");
    GameObject coin = Host.Find("Game/Coin0");
    // Finds the road whose forward axis points at the coin; the coin lies 8 to 40 units ahead of
    // that road's origin.
    Transform road = Enumerable.Range(0, 4).Select(r => Host.Find("Road" + r).transform).First(t => Vector3.Distance((coin.transform.position - t.position).normalized, t.forward) < 0.01f);
    Assert.InRange(Vector3.Distance(coin.transform.position, road.position), 8, 40);
    // Two coins touching each other both vanish without paying, which the count of 6 below
    // confirms.
    Game.Run("enter Game/Coin0 Game/Coin1");
    Assert.False(Host.Find("Game/Coin0/Graphic").activeSelf || Host.Find("Game/Coin1/Graphic").activeSelf);
    // A car picking up a coin hides it, plays its sound and adds one coin, saved at once: 5 + 1 =
    // 6.
    Game.Run("enter Game/Coin2 Road0/Car0");
    Assert.True(!Host.Find("Game/Coin2/Graphic").activeSelf && Game.Get<AudioSource>("Game/Coin2").isPlaying);
    Assert.True(Game.Get<Text>("Coins").text == "6" && PlayerPrefs.GetInt("ActualCoins", 0) == 6);
    // After the game ends, cars no longer pick up coins, and the panel reports the single coin
    // earned.
    Game.Run(Crash() + "\nenter Game/Coin3 Road0/Car0");
    Assert.True(Host.Find("Game/Coin3/Graphic").activeSelf);
    Assert.Equal("Earned coins: 1", Game.Get<Text>("Coins").text);
  }

  [Fact]
  public void PauseStopsTimeAndTapsUntilResumed() {
    Play();
    // Pause is pressed at 3 s, and the front car's position is read while paused.
    Game.Run("wait 3\npress Pause");
    string sCar = Head();
    Vector3 v = Host.Find(sCar).transform.position;
    // During the pause a tap does not stop the car, and a second of waiting does not move it.
    Game.Run("wait 1\ntouch 500 500 " + sCar + "/Click\nrelease");
    Assert.True(Host.Find("PausePanel").activeSelf && !Game.Get<CarBehavior>(sCar).GetStop());
    Assert.Equal(v, Host.Find(sCar).transform.position);
    Game.Run("press PausePanel/Resume\nwait 0.5");
    Assert.False(Host.Find("PausePanel").activeSelf);
    Assert.NotEqual(v, Host.Find(sCar).transform.position);
    // Quitting from the pause panel loads the menu with time scale set back to 1.
    Game.Run("press Pause\npress PausePanel/Quit");
    Assert.True(SceneManager.GetActiveScene().name == "Menu" && Time.timeScale == 1);
  }

  [Fact]
  public void EveryThirdGameOverPressShowsTheVideoElseTheDefaultAdElseCachesBoth() {
    Play();
    string[] vOut = new string[10];
    // Ten games in a row; the ad service has fills only in rounds 0 to 2 and 9, and the ad
    // command, a tap on the ad, is sent in rounds 0 and 6.
    for (int i = 0; i < 10; ++i) {
      Chartboost.s_bFill = i < 3 || i == 9;
      vOut[i] = Game.Run(Crash() + "\npress GameOverPanel/Retry" + (i % 6 == 0 ? "\nad" : ""));
    }
    // Retry presses 0, 3, 6 and 9 try an ad: press 0 shows the video, 3 shows a video cached
    // earlier, 6 falls back to the default interstitial, and 9 finds nothing, yet with fills back
    // both kinds end up cached.
    Assert.Contains("Ads/ShowVideo//0\nAnalytics event: Ads/ClickedVideo", vOut[0]);
    Assert.DoesNotContain("Ads/", vOut[1] + vOut[2]);
    Assert.Contains("Ads/ShowVideo", vOut[3]);
    Assert.Contains("Ads/ShowInterstitial//0\nAnalytics event: Ads/ClickedInterstitial", vOut[6]);
    Assert.Contains("Ads/No Ads Available", vOut[9]);
    Assert.True(Chartboost.hasInterstitial(CBLocation.Video) && Chartboost.hasInterstitial(CBLocation.Default));
    Assert.Equal("Cruce", SceneManager.GetActiveScene().name);
  }

  [Fact]
  public void FpsShowsMinAndMaxAfterTheFirstSecond() {
    Play();
    Game.Run("wait 0.5");
    // Before a full second has passed, the minimum still holds its start value 1000000 and the
    // maximum 0; after 1.1 s both take the measured rate.
    Assert.Equal("FPS:59.999996 min:1000000 max:0", Game.Get<Text>("FPS").text);
    Game.Run("wait 0.6");
    Assert.Equal("FPS:59.999996 min:59.999996 max:59.999996", Game.Get<Text>("FPS").text);
  }

  [Fact]
  public void PoliceSirenLightsTakeTurns() {
    Game.Start();
    // Unlocking the police car before Play lets it spawn; it is the model at index 24, whose Siren
    // holds the lights.
    Global.SetCarAvailable("police");
    Game.Run("wait 2.1\npress Play\nwait 10");
    string sCar = Roads().SelectMany(l => l).First(s => Game.Get<CarBehavior>(s).m_models[24].activeSelf);
    GameObject[] vLights = Game.Get<CarSpecialLights>(sCar + "/police/Siren").m_lightList;
    bool bFirst = vLights[0].activeSelf;
    // The two lights start in opposite states and have swapped after half a second.
    Assert.NotEqual(bFirst, vLights[1].activeSelf);
    Game.Run("wait 0.5");
    Assert.True(vLights[0].activeSelf != bFirst && vLights[1].activeSelf == bFirst);
  }
}
