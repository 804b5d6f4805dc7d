/*
 * Checks the player data kept by Global: coins, record, owned cars, and the sound settings with
 * their mixer volumes, including a reset to a first-run state. Each test starts a fresh game, and
 * reloading with LoadPlayerData shows that values were saved.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class GlobalTests {

  static float Volume(string sName) {
    // The mixer lives on the RunOnInit component of the Init object; GetFloat's return value is
    // ignored here.
    Game.Get<RunOnInit>("Init").m_audioMixer.GetFloat(sName, out float f);
    return f;
  }

  [Fact]
  public void CoinsRaiseBalanceAndTotalAndSpendOnlyTheBalance() {
    Game.Start();
    Text label = new GameObject("Label").AddComponent<Text>();
    Global.SetTextCoins(label);
    Global.AddCoins(150);
    Global.ExpendCoins(100);
    Assert.Equal("50", label.text);
    Assert.Equal(150, Global.GetTotalCoins());
    // Spending draws only on the balance: 150 in and 100 out leaves 50 to buy with, while the
    // total stays 150.
    Assert.True(Global.CanBuy(50));
    Assert.False(Global.CanBuy(51));
  }

  [Fact]
  public void RecordNeedsAHigherScoreAndIsKept() {
    Game.Start();
    Assert.True(Global.CheckRecord(5));
    // An equal score does not count as a new record.
    Assert.False(Global.CheckRecord(5));
    Global.LoadPlayerData();
    Assert.Equal(5, Global.GetRecord());
  }

  [Fact]
  public void FirstThreeCarsAreOwnedAndAnUnlockedCarIsKept() {
    Game.Start();
    Assert.Equal(new int[] { 0, 1, 2 }, Global.GetAvailableCars());
    Global.SetCarAvailable("tank");
    Global.LoadPlayerData();
    Assert.True(Global.IsAvailable("tank"));
    Assert.False(Global.IsAvailable("limousine"));
    // Unlocking the tank adds index 4 to the first three cars.
    Assert.Equal(new int[] { 0, 1, 2, 4 }, Global.GetAvailableCars());
  }

  [Fact]
  public void SoundStatesSetTheMixerAndResetBringsBackAFirstRun() {
    Game.Start(1, 300);
    Global.SetMusicState(false);
    Global.SetFXState(false);
    Global.SetCarAvailable("tank");
    Global.LoadPlayerData();
    // Sound off is -80 in the mixer; reset sets music to -6 and FX to 0, asks for the tutorial
    // again and empties the coins and cars.
    Assert.Equal(-80f, Volume("MusicVolume"));
    Assert.Equal(-80f, Volume("FXVolume"));
    Global.ResetData();
    Assert.Equal(-6f, Volume("MusicVolume"));
    Assert.Equal(0f, Volume("FXVolume"));
    Assert.True(Global.RunTutorial());
    Assert.False(Global.CanBuy(1));
    Assert.Equal(new int[] { 0, 1, 2 }, Global.GetAvailableCars());
  }
}
