// Plays the example host as a player would: a new phone with the given saved values, then
// commands; each call returns what the game printed since the last one.
using System;
using System.IO;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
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

  static StringWriter s_output = new StringWriter();
  static int s_iRead;

  /// <summary>
  /// Runs the commands; null launches the app again, keeping what was saved.
  /// </summary>
  public static string Run(string sCommands) {
    Console.SetOut(s_output);
    if (sCommands == null) {
      Host.Start();
    }
    foreach (string sLine in (sCommands ?? string.Empty).Split('\n')) {
      Host.Run(sLine);
    }
    string sPrinted = s_output.ToString().Substring(s_iRead);
    s_iRead += sPrinted.Length;
    return sPrinted;
  }

  /// <summary>
  /// Runs frames until the scene is loaded, and stops before its first frame.
  /// </summary>
  public static string Until(string sScene) {
    string sPrinted = string.Empty;
    for (int i = 0; i < 600 && SceneManager.GetActiveScene().name != sScene; ++i) {
      sPrinted += Run("wait 0.01");
    }
    return sPrinted;
  }

  public static T Get<T>(string sPath) where T : Component {
    return Host.Find(sPath).GetComponent<T>();
  }
}
