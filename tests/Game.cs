// Plays the example host as a player would: a new phone with the given saved values, then
// commands; each call returns what the game printed meanwhile.
using System;
using System.IO;
using ChartboostSDK;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game {

  public static string Start(int iTutoDone = 1, int iCoins = 0) {
    PlayerPrefs.DeleteAll();
    PlayerPrefs.SetInt("TutoDone", iTutoDone);
    PlayerPrefs.SetInt("ActualCoins", iCoins);
    UnityEngine.Random.InitState(1);
    Global.s_iGames = 0;
    Chartboost.s_bFill = true;
    return Run(null);
  }

  public static string Run(string sCommands) {
    StringWriter output = new StringWriter();
    Console.SetOut(output);
    if (sCommands == null) {
      Host.Start();
    }
    foreach (string sLine in (sCommands ?? string.Empty).Split('\n')) {
      Host.Run(sLine);
    }
    return output.ToString();
  }

  public static T Get<T>(string sPath) where T : Component {
    return Host.Find(sPath).GetComponent<T>();
  }
}
