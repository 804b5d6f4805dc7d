// The example host: does the engine host's part. It registers the scenes, starts in "Splash" and
// runs one command a line in frames of 1/60 s, passing on touches, buttons and contacts.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ChartboostSDK;

public static class Host {
  const float FRAME = 1f / 60;

  public static void Main() {
    Start();
    // Reads commands until end of input, when ReadLine returns null.
    for (string sLine = Console.ReadLine(); sLine != null; sLine = Console.ReadLine()) {
      Run(sLine);
    }
  }

  public static void Start() {
    // A scene name missing here makes Engine.Load log an error and keep the current scene.
    Engine.s_builders["Splash"] = Scenes.Splash;
    Engine.s_builders["Menu"] = Scenes.Menu;
    Engine.s_builders["Tutorial"] = Scenes.Tutorial;
    Engine.s_builders["Cruce"] = Scenes.Cruce;
    Engine.s_builders["CoinGift"] = Scenes.CoinGift;
    Engine.s_builders["Lottery"] = Scenes.Lottery;
    Engine.s_builders["Selection"] = Scenes.Selection;
    // Static state outlives a run, so Start resets the time scale and the ready ads first.
    Time.timeScale = 1;
    Chartboost.s_ready.Clear();
    SceneManager.LoadScene("Splash");
    Engine.Load();
  }

  public static void Run(string sLine) {
    string[] vWords = sLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Holds the words after the command, rejoined with single spaces so names like Main Camera
    // survive; touch 100 200 Road0/Car1/Click skips the coordinates and gives Road0/Car1/Click.
    string sRest = string.Join(" ", vWords.Skip(vWords.Length > 3 ? 3 : 1));
    switch (vWords.FirstOrDefault()) {
    case null:
      return;
    case "wait":
      // wait 0.5 runs Round(0.5 × 60) = 30 frames; zero or less runs none.
      for (int i = (int)Math.Round(float.Parse(vWords[1]) * 60); i > 0; --i) {
        Frame();
      }
      return;
    case "touch":
      // Down lasts one frame, as Frame clears it; held lasts until release. Only a touch with a
      // path taps an object.
      Input.s_bDown = Input.s_bHeld = true;
      Input.mousePosition = new Vector3(float.Parse(vWords[1]), float.Parse(vWords[2]), 0);
      if (vWords.Length > 3) {
        Engine.Tap(Find(sRest));
      }
      break;
    case "drag":
      Input.mousePosition = new Vector3(float.Parse(vWords[1]), float.Parse(vWords[2]), 0);
      break;
    case "release":
      Input.s_bHeld = false;
      Input.s_bUp = true;
      break;
    case "press":
      Button button = Find(sRest)?.GetComponent<Button>();
      // A button on an inactive object is reported like a missing one.
      if (button != null && button.gameObject.activeInHierarchy) {
        button.m_onClick();
      }
      else {
        Console.WriteLine("No button on screen: " + sRest);
      }
      break;
    case "collide":
      Engine.Contact("OnCollisionEnter", Find(vWords[1]), Find(vWords[2]));
      break;
    case "enter":
      Engine.Contact("OnTriggerEnter", Find(vWords[1]), Find(vWords[2]));
      break;
    case "exit":
      Engine.Contact("OnTriggerExit", Find(vWords[1]), Find(vWords[2]));
      break;
    case "ad":
      Chartboost.clickAd();
      break;
    case "show":
      foreach (GameObject g in Engine.s_roots) {
        Show(g.transform, string.Empty);
      }
      return;
    default:
      Console.WriteLine("Unknown command: " + sLine);
      return;
    }
    // Every command that breaks out of the switch runs exactly one frame.
    Frame();
  }

  static void Frame() {
    Engine.Frame(FRAME);
    // A video shown during this frame completes here, after the frame's scripts ran.
    Chartboost.endVideo();
    Input.s_bDown = Input.s_bUp = false;
  }

  /// <summary>
  /// An object by its path from the scene root, such as Road0/Car3/Click; the newest of two
  /// namesakes, so the scene's own come before the kept ones.
  /// </summary>
  public static GameObject Find(string sPath) {
    Transform t = null;
    foreach (string sName in sPath.Split('/')) {
      // t keeps the previous level while LastOrDefault enumerates, since it is assigned only
      // afterwards; null means Engine.s_roots.
      t = Enumerable.Range(0, t == null ? Engine.s_roots.Count : t.childCount).Select(i => t == null ? Engine.s_roots[i].transform : t.GetChild(i)).LastOrDefault(c => c.name == sName);
      if (t == null) {
        // A missing name at any depth gives null; press copes through ?. and Engine treats null as
        // untouchable.
        Console.WriteLine("No object " + sPath);
        return null;
      }
    }
    return t.gameObject;
  }

  /// <summary>
  /// An active object with its enabled Text, Animator trigger and body, then its children.
  /// </summary>
  static void Show(Transform t, string sIndent) {
    // Parents were checked by the recursion, so activeSelf suffices.
    if (!t.gameObject.activeSelf) {
      return;
    }
    string sLine = sIndent + t.name;
    Text text = t.GetComponent<Text>();
    if (text != null && text.enabled) {
      sLine += ": " + text.text;
    }
    if (t.GetComponent<Animator>()?.m_sLastTrigger != null) {
      sLine += " [trigger " + t.GetComponent<Animator>().m_sLastTrigger + "]";
    }
    if (t.GetComponent<Rigidbody>() != null) {
      // Speed is the velocity's length with one decimal.
      sLine += " at " + t.position + " speed " + t.GetComponent<Rigidbody>().velocity.magnitude.ToString("0.0");
    }
    Console.WriteLine(sLine);
    for (int i = 0; i < t.childCount; ++i) {
      Show(t.GetChild(i), sIndent + "  ");
    }
  }
}
