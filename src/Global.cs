/*
 * Keeps the player's saved progress in static fields backed by PlayerPrefs: unlocked cars, coin
 * balance and lifetime total, best car count, next coin gift time, tutorial flag and audio
 * toggles. It also forwards analytics calls. SetAudio has to run before LoadPlayerData, because
 * loading writes volumes to the stored mixer. LoadPlayerData has to run before any car query. Each
 * setter writes to PlayerPrefs straight away, so the fields and the saved values stay in step.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using System.Collections.Generic;       // List

public static class Global{

  /// <summary>
  /// Maps every CARS_ID entry to whether it is unlocked. LoadPlayerData fills it, so a query before
  /// that call finds no dictionary.
  /// </summary>
  static Dictionary<string, bool> s_dictionaryCars;    // Cars
  /// <summary>
  /// Holds the CARS_ID indexes of the unlocked cars, in the order they were loaded or unlocked.
  /// </summary>
  static List<int> s_vAvailableCars;
  /// <summary>
  /// An id's position is the model index passed to CarBehavior.SelectNewModel elsewhere, and the id
  /// string is the PlayerPrefs key for its unlocked flag. Reordering or renaming entries therefore
  /// changes which saved cars show as unlocked. The first three entries are always unlocked.
  /// </summary>
  public static string[] CARS_ID = {
    "standard",
    "50s car",          // 1
    "rat rod",
    "limousine",        // 3
    "tank",             // 4
    "armored van",      // 5
    "monster truck",    // 6
    "ambulance",        // 7
    "firefighters",     // 8
    "f1",               // 9
    "hotdogs",          // 10
    "rolls",
    "ice-cream",
    "pickup",
    "combi",
    "rallie",
    "tractor",
    "jeep",
    "crane",
    "garbage van",      // 19
    "trailer",
    "excavator",
    "taxi",
    "hearse",           // 23
    "police"            // 24
  };

  public static string LABEL_TAG_CAR = "Car";         // TAGs
  public static string LABEL_TAG_COIN = "Coin";

  public static string LABEL_TRIGGER_GAMEOVER = "GameOver";      // Trigger name
  public static string LABEL_TRIGGER_LEFT = "Left";
  public static string LABEL_TRIGGER_CENTER = "Center";
  public static string LABEL_TRIGGER_RIGHT = "Right";

  /// <summary>
  /// Optional on-screen counter; AddCoins and ExpendCoins refresh it only after SetTextCoins has
  /// registered one.
  /// </summary>
  static Text s_textCoins;
  /// <summary>
  /// Spendable balance, which drops on spending; s_iTotalCoins counts everything ever earned and is
  /// never reduced by spending.
  /// </summary>
  static int s_iCoins;
  static int s_iTotalCoins;
  /// <summary>
  /// Seconds since 1 January 2000 at which the next coin gift becomes due; MenuBehavior compares
  /// the current time against it on the same scale.
  /// </summary>
  static int s_iTimeNextCoinGift;

  public static int s_iGames = 0;

  static int s_iMaxCars;
  static int s_iFX;
  static int s_iMusic;
  static bool s_bTutoDone;

  static AudioMixer s_audioMixer;
  static AudioSource s_audioSource;

  static GoogleAnalyticsV4 s_googleAnalytics;

  /// <summary>
  /// Rebuilds both car collections from scratch and reads every saved value. Call SetAudio first,
  /// because the mixer is written at the end.
  /// </summary>
  public static void LoadPlayerData() {
    s_dictionaryCars = new Dictionary<string, bool>();
    s_vAvailableCars = new List<int>();

    // The first three cars count as unlocked whatever is saved, and they are never read from or
    // written to PlayerPrefs.
    for (int i = 0; i < 3; ++i) {
      s_dictionaryCars.Add(CARS_ID[i], true);
      s_vAvailableCars.Add(i);
    }
    for (int i = 3; i < CARS_ID.Length; ++i) {
      if (PlayerPrefs.GetInt(CARS_ID[i], 0) > 0) {
        s_dictionaryCars.Add(CARS_ID[i],true);
        s_vAvailableCars.Add(i);
      }
      else {
        s_dictionaryCars.Add(CARS_ID[i], false);
      }
    }
    s_iCoins = PlayerPrefs.GetInt("ActualCoins", 0);
    s_iTotalCoins = PlayerPrefs.GetInt("TotalCoins", 0);
    s_iMaxCars = PlayerPrefs.GetInt("MaxCars", 0);
    // The fallback is the current time, so on a first run with nothing saved the gift is already
    // due: MenuBehavior shows it because now >= this value.
    s_iTimeNextCoinGift = PlayerPrefs.GetInt("NextTime", ((int)(System.DateTime.Now - new System.DateTime(2000, 1, 1)).TotalSeconds));
    if (PlayerPrefs.GetInt("TutoDone", 0) == 0) {
      s_bTutoDone = false;
    }
    else {
      s_bTutoDone = true;
    }

    s_iFX = PlayerPrefs.GetInt("FX", 1);
    // FX on means 0 dB and music on means -6 dB; both use -80 dB when off. Any saved value other
    // than 1 counts as off.
    if (s_iFX == 1) {
      s_audioMixer.SetFloat("FXVolume", 0f);
    }
    else {
      s_audioMixer.SetFloat("FXVolume", -80f);
    }

    s_iMusic = PlayerPrefs.GetInt("Music", 1);
    if (s_iMusic == 1) {
      s_audioMixer.SetFloat("MusicVolume", -6f);
    }
    else {
      s_audioMixer.SetFloat("MusicVolume", -80f);
    }
  }

  /// <summary>
  /// Writes the default for every saved key, then calls LoadPlayerData, which rebuilds both car
  /// collections from those values, leaving only the three free cars available.
  /// </summary>
  public static void ResetData() {
    for (int i = 0; i < CARS_ID.Length; ++i) {
      s_vAvailableCars = new List<int>();

      if (i < 3) {
        s_dictionaryCars[CARS_ID[i]] = true;
        s_vAvailableCars.Add(i);
      }
      else {
        s_dictionaryCars[CARS_ID[i]] = false;
        PlayerPrefs.SetInt(CARS_ID[i], 0);
      }
    }
    PlayerPrefs.SetInt("ActualCoins", 0);
    PlayerPrefs.SetInt("TotalCoins", 0);
    PlayerPrefs.SetInt("MaxCars", 0);
    // As with the fallback in LoadPlayerData, storing the current time makes the gift due at once.
    PlayerPrefs.SetInt("NextTime", ( (int)(System.DateTime.Now - new System.DateTime(2000, 1, 1)).TotalSeconds ) );
    PlayerPrefs.SetInt("TutoDone", 0);
    PlayerPrefs.SetInt("Music", 1);
    PlayerPrefs.SetInt("FX", 1);

    Global.LoadPlayerData();
  }

  // COCHES   ////////////////////////////////
  public static bool IsAvailable (string sIdCar) {
    // The dictionary indexer throws KeyNotFoundException for an id that is not in CARS_ID.
    return s_dictionaryCars[sIdCar];
  }

  public static int[] GetAvailableCars () {
    // Returns a copy, so callers cannot change the stored list; before LoadPlayerData it falls
    // back to the three free cars.
    return s_vAvailableCars != null ? s_vAvailableCars.ToArray() : new int[]{0, 1, 2};
  }

  /// <summary>
  /// Finds the index by a linear search of CARS_ID; an id missing from the array still gets a
  /// dictionary entry and a saved key, but no index.
  /// </summary>
  public static void SetCarAvailable (string sIdCar) {
    s_dictionaryCars[sIdCar] = true;
    for (int i = 0; i < CARS_ID.Length; ++i) {
      if (sIdCar == CARS_ID[i]) {
        s_vAvailableCars.Add(i);
        break;
      }
    }

    PlayerPrefs.SetInt(sIdCar, 1);
  }

  public static bool CheckRecord (int cars) {
    // Only a strictly higher count is a record: equalling the best returns false and saves
    // nothing.
    if (cars > s_iMaxCars) {
      PlayerPrefs.SetInt("MaxCars", cars);
      s_iMaxCars = cars;
      return true;
    }
    return false;
  }

  public static int GetRecord () {
    return s_iMaxCars;
  }

  // COINS   /////////////////////////////
  public static void AddCoins (int coins) {
    s_iCoins += coins;
    s_iTotalCoins += coins;

    if (s_textCoins != null) {
      s_textCoins.text = string.Empty + s_iCoins;
    }

    PlayerPrefs.SetInt("ActualCoins", s_iCoins);
    PlayerPrefs.SetInt("TotalCoins", s_iTotalCoins);
  }

  /// <summary>
  /// Only the balance falls and nothing here compares it with the cost; CanBuy is the separate
  /// check.
  /// </summary>
  public static void ExpendCoins (int coins) {
    s_iCoins -= coins;
    if (s_textCoins != null) {
      s_textCoins.text = string.Empty + s_iCoins;
    }
    PlayerPrefs.SetInt("ActualCoins", s_iCoins);
  }

  public static bool CanBuy (int prize) {
    // An exact balance is enough: with 100 coins, CanBuy(100) is true.
    return prize <= s_iCoins;
  }

  public static void SetTextCoins (Text textCoins) {
    // Replaces any earlier label, and the label shows the current balance at once.
    s_textCoins = textCoins;
    s_textCoins.text = string.Empty + s_iCoins;
  }

  public static int GetTotalCoins () {
    return s_iTotalCoins;
  }

  // TUTORIAL   /////////////////////////
  public static bool RunTutorial () {
    // Stays true until TutorialDone is called, either in this run or in an earlier one whose flag
    // LoadPlayerData read back.
    return !s_bTutoDone;
  }

  public static void TutorialDone () {
    s_bTutoDone = true;
    PlayerPrefs.SetInt("TutoDone", 1);
  }

  // COIN GIFT   ////////////////////////////
  public static void ResetTime () {
    // Seconds since 1 January 2000, plus 300, so the next gift comes five minutes later.
    // Example: 2 January 2000 at 01:00:00 gives 86400 + 3600 + 300 = 90300.
    s_iTimeNextCoinGift = ( (int)(System.DateTime.Now - new System.DateTime(2000, 1, 1)).TotalSeconds + 300);
    // Saved so the wait carries over a restart.
    PlayerPrefs.SetInt("NextTime", s_iTimeNextCoinGift);
  }

  public static int GetTime () {
    return s_iTimeNextCoinGift;
  }

  // AUDIO   //////////////////////////
  public static void SetAudio (AudioMixer audioMixer, AudioSource audioSource) {
    s_audioMixer = audioMixer;

    // A new source replaces the old one by destroying the old one's whole GameObject, so only the
    // latest registered source survives.
    if (s_audioSource != null) {
      Object.Destroy(s_audioSource.gameObject);
    }
    s_audioSource = audioSource;
  }

  /// <summary>
  /// Each toggle updates PlayerPrefs, the field and the mixer, then reports an analytics event with
  /// value 1 for on and 0 for off.
  /// </summary>
  public static void SetFXState (bool state) {
    if (state) {
      PlayerPrefs.SetInt("FX", 1);
      s_iFX = 1;
      s_audioMixer.SetFloat("FXVolume", 0f);
      Global.LogEventGA("System", "Sound", "true", 1);
    }
    else {
      PlayerPrefs.SetInt("FX", 0);
      s_audioMixer.SetFloat("FXVolume", -80f);
      s_iFX = 0;
      Global.LogEventGA("System", "Sound", "false", 0);
    }
  }

  public static void SetMusicState (bool state) {
    if (state) {
      PlayerPrefs.SetInt("Music", 1);
      s_audioMixer.SetFloat("MusicVolume", -6f);
      s_iMusic = 1;
      Global.LogEventGA("System", "Music", "true", 1);
    }
    else {
      PlayerPrefs.SetInt("Music", 0);
      s_audioMixer.SetFloat("MusicVolume", -80f);
      s_iMusic = 0;
      Global.LogEventGA("System", "Music", "false", 0);
    }
  }

  public static bool GetMusicState () {
    // Any positive value counts as on.
    return s_iMusic > 0 ;
  }

  // GOOGLE ANALYTICS //////////////

  public static void SetGA (GoogleAnalyticsV4 ga) {
    // A null object is still stored; later logging calls then report an error instead of sending.
    s_googleAnalytics = ga;
    if (ga == null) {
      Debug.LogError("GoogleAnalytics = NULL");
    }
  }

  public static void LogScreenGA (string title) {
    // A missing analytics object is logged as an error, not thrown, so gameplay code calling this
    // keeps running.
    if (s_googleAnalytics != null) {
      s_googleAnalytics.LogScreen(title);
    }
    else {
      Debug.LogError("ERROR en GoogleAnalytics object=null");
    }
    
  }

  public static void LogEventGA (string eventCategory, string eventAction, string eventLabel, long value) {
    if (s_googleAnalytics != null) {
      s_googleAnalytics.LogEvent(eventCategory, eventAction, eventLabel, value);
    }
    else {
      Debug.LogError("ERROR en GoogleAnalytics object=null");
    }
  }
}
