/*
 * Tests drive the game by text scripts: Game.Start opens a fresh session, and each Game.Run plays
 * waits, presses, touches and drags, with "show" dumping the screen as text. Later Run calls in a
 * test continue from the state the earlier ones left. Assertions check that dump, components
 * fetched by Game.Get, stored prefs and the gift time.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShowcaseTests {

  /// <summary>
  /// Each press line ends in a newline, so the result can sit directly before "show" or other
  /// commands.
  /// </summary>
  static string Presses(string sButton, int iTimes) {
    return string.Concat(Enumerable.Repeat("press " + sButton + "\n", iTimes));
  }

  /// <summary>
  /// Goes back, reopens the lottery, opens one slot and dumps the screen, with waits so each screen
  /// transition finishes first.
  /// </summary>
  static string Visit(string sSlot) {
    return "press Back\nwait 0.1\npress Lottery\nwait 0.5\npress " + sSlot + "\nwait 0.5\nshow";
  }

  /// <summary>
  /// Reads the shader on the model's own child renderer; the tests expect the grayscale shader on
  /// unbought cars and Standard once bought.
  /// </summary>
  static string Shader(string sCar) {
    return Game.Get<Renderer>("Models/" + sCar + "/" + sCar).sharedMaterial.shader.name;
  }

  [Fact]
  public void CoinGiftOpensThreeBoxesOnceAndMovesTheGiftTime() {
    // Starting with 20 coins and winning 10 + 10 + 25 = 45 gives the 65 checked below.
    Game.Start(1, 20);
    string s = Game.Run("wait 2.1\npress Gift\nwait 0.1\ntouch 100 100 Box0\nshow");
    Assert.Contains("Prize2: 25\nTitle: Open 2 boxes\nComment: You earn 25 coins", s);
    Assert.Equal(-5f, Game.Get<Text>("Prize2").transform.localPosition.x);
    Assert.True(Game.Get<ParticleSystem>("Burst0").isPlaying);
    Assert.Contains("Title: Open 1 more box", Game.Run("touch 100 100 Box1\nshow"));
    s = Game.Run("touch 100 100 Box2\nshow");
    Assert.Contains("Analytics event: Game/CoinPrize/45/45", s);
    Assert.Contains("Back\nPrize0: 10\nPrize1: 10\nPrize2: 25\nTitle: 45 earned coins", s);
    CoinGift gift = Game.Get<CoinGift>("Gift");
    Assert.Equal(new[] { false, true, true, false, false, false, false }, gift.m_audioSourceList.Select(a => a.isPlaying));
    // With all three boxes opened, a further open attempt returns false.
    Assert.False(gift.OpenBox(Vector3.zero));
    Assert.Equal("65", Game.Get<Text>("Coins").text);
    Game.Run("press Back\nwait 0.1");
    // The next gift time is compared with seconds since 2000-01-01 and should be about 300 seconds
    // ahead.
    Assert.InRange(Global.GetTime() - (DateTime.Now - new DateTime(2000, 1, 1)).TotalSeconds, 295, 300);
    Assert.False(Host.Find("Gift").activeSelf);
  }

  [Fact]
  public void LotteryDrawsOneCarPerVisitForAHundredCoins() {
    // Each draw costs 100 coins: 300 leaves 200 after one draw, 100 after the Right visit and 0
    // after the Left one.
    Game.Start(1, 300);
    string s = Game.Run("wait 2.1\npress Lottery\nwait 0.5\npress Center\nwait 0.5\npress Left\nshow");
    Assert.Contains("Analytics event: Lottery/Car new/rolls/11", s);
    Assert.Contains("Name: rolls\nComment: New car added\nMain Camera [trigger Center]\nCoins: 200", s);
    Assert.Equal(1, PlayerPrefs.GetInt("rolls", 0));
    Transform car = Game.Get<Transform>("Lottery/Car(Clone)");
    Assert.Equal(0f, car.position.x);
    Assert.NotEqual(0f, car.eulerAngles.y);
    Assert.False(Host.Find("Slot1/Box").activeSelf);
    Assert.True(Game.Get<ParticleSystem>("Slot1/Confetti").isPlaying);
    Assert.False(Game.Get<ParticleSystem>("Slot0/Confetti").isPlaying);
    Game.Run(Visit("Right"));
    s = Game.Run(Visit("Left"));
    Assert.Contains("Analytics event: Lottery/Car repeated/rat rod/2", s);
    Assert.Contains("Name: rat rod\nComment: Car already available\nMain Camera [trigger Left]\nCoins: 0", s);
    Assert.Equal(-5f, Game.Get<Transform>("Lottery/Car(Clone)").position.x);
  }

  [Fact]
  public void ShowcaseMovesAlongTheCarsAndBuysTheCurrentOne() {
    Game.Start();
    Game.Run("wait 2.1\npress Cars\nwait 0.1\n" + Presses("Right", 4));
    Assert.Equal("Unlit/GrayScale", Shader("tank"));
    Assert.Equal("Standard", Shader("standard"));
    Game.Run("press Buy\npress Back\nwait 0.1\npress Cars\nwait 0.1");
    Assert.Equal("Standard", Shader("tank"));
    // After the last car the Right button is gone, so the extra presses are reported as missing.
    string s = Game.Run(Presses("Right", 25) + "show");
    Assert.Contains("No button on screen: Right", s);
    Assert.Contains("Selection\nLeft\nMain Camera", s);
    Assert.Contains("Name: police", s);
    Transform camera = Game.Get<Transform>("Main Camera");
    Assert.Equal(240f, camera.position.x);
    // A leftward drag at the last car leaves the camera at 240. A rightward drag steps back one
    // car to 230, so cars sit 10 units apart.
    Game.Run("touch 500 900\ndrag 300 900");
    Assert.Equal(240f, camera.position.x);
    s = Game.Run("drag 700 900\nrelease\nwait 0.3\nshow");
    Assert.Contains("Selection\nLeft\nRight\nMain Camera", s);
    Assert.Contains("Name: hearse", s);
    Assert.Equal(230f, camera.position.x);
    Assert.Equal(1.5f, Game.Get<Transform>("Models/hearse").localScale.x);
    Assert.Equal(1f, Game.Get<Transform>("Models/police").localScale.x);
    Assert.NotEqual(0f, Game.Get<Transform>("Models/hearse").localEulerAngles.y);
    // Pressing Left past the first car stops at standard, where the Left button disappears.
    s = Game.Run(Presses("Left", 23) + "show");
    Assert.Contains("Selection\nRight\nMain Camera", s);
    Assert.Contains("Name: standard", s);
  }
}
