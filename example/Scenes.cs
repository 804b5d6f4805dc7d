// The scenes of the game, built as the scripts imply, and the helpers the builders share.
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Stands in for Unity's UI button: what the scene wired to its onClick.
/// </summary>
public class Button : MonoBehaviour {
  /// <summary>
  /// The host's press command calls it; Press appends with +=, so wired calls run in the order they
  /// were added.
  /// </summary>
  public Action m_onClick;
}

public static partial class Scenes {

  public static void Splash() {
    RunOnInit init = Add<RunOnInit>("Init");
    init.m_audioMixer = new AudioMixer();
    init.m_musicSource = Add<AudioSource>("Music");
    init.m_googleAnalytics = Add<GoogleAnalyticsV4>("Analytics");
    Add<SplashLogoBehavior>("Logo").gameObject.AddComponent<LogScreen>().m_nameScene = string.Empty;
    MainCamera().AddComponent<CameraHorizontalFOV>();
  }

  public static void Menu() {
    MenuBehavior menu = Add<MenuBehavior>("Menu");
    menu.gameObject.AddComponent<LogScreen>().m_nameScene = "Menu";
    ChartboostFunctionForButton video = Add<ChartboostFunctionForButton>("Video");
    // Press returns the object itself, so it can be stored directly.
    menu.m_rewardedVideo = Press(video.gameObject, video.ShowRewarded);
    menu.m_coinGift = SceneButton("Gift", "CoinGift").gameObject;
    menu.m_carPrize = SceneButton("Lottery", "Lottery").gameObject;
    LogEvent play = SceneButton("Play", "Cruce").gameObject.AddComponent<LogEvent>();
    play.m_nameCategory = "Menu";
    play.m_nameAction = "Play";
    // Play's button now runs ChangeScene.Change, wired by SceneButton, then LogEvent.Log.
    Press(play.gameObject, play.Log);
    SceneButton("Cars", "Selection");
    ButtonAudio music = Add<Image>("Music").gameObject.AddComponent<ButtonAudio>();
    music.m_spriteOn = new Sprite { name = "MusicOn" };
    music.m_spriteOff = new Sprite { name = "MusicOff" };
    Press(music.gameObject, music.Switch);
    ButtonReset reset = Add<ButtonReset>("Reset");
    Press(reset.gameObject, reset.Switch);
    Add<Text>("Coins").gameObject.AddComponent<CoinTextBehavior>();
    ParpadeoLuces lights = Add<ParpadeoLuces>("Lights");
    lights.m_listGameobjects = new GameObject[] { New("Lamp0", lights.gameObject), New("Lamp1", lights.gameObject), New("Lamp2", lights.gameObject) };
    RandomTimeTriggerAnimation logo = Add<Animator>("Logo").gameObject.AddComponent<RandomTimeTriggerAnimation>();
    logo.m_triggerNames = new string[] { "Bounce", "Spin", "Shine" };
    logo.m_minTime = 1;
    logo.m_maxTime = 3;
    logo.m_randomOrder = true;
    // Each scene that needs a camera makes its own, since Engine.Load removes the old scene's
    // objects.
    MainCamera().AddComponent<CameraHorizontalFOV>();
  }

  public static GameObject New(string sName, GameObject parent = null) {
    GameObject g = new GameObject(sName);
    if (parent != null) {
      // The parent setter keeps world position, and a new object starts at the origin, so under a
      // parent at (-5, 0, 0) it gets localPosition (5, 0, 0) and stays at world (0, 0, 0).
      g.transform.parent = parent.transform;
    }
    return g;
  }

  public static T Add<T>(string sName, GameObject parent = null) where T : Component, new() {
    return New(sName, parent).AddComponent<T>();
  }

  /// <summary>
  /// Wires a call to the object's button, adding the button if it has none.
  /// </summary>
  public static GameObject Press(GameObject g, Action onClick) {
    // Reusing an existing button lets SceneButton and a later Press put two calls on one object,
    // as the Play button does.
    Button button = g.GetComponent<Button>() ?? g.AddComponent<Button>();
    button.m_onClick += onClick;
    return g;
  }

  public static ChangeScene SceneButton(string sName, string sScene, GameObject parent = null) {
    ChangeScene change = Add<ChangeScene>(sName, parent);
    change.m_nextScene = sScene;
    Press(change.gameObject, change.Change);
    return change;
  }

  public static GameObject MainCamera() {
    GameObject g = New("Main Camera");
    // Unity's Camera.main finds the camera by this tag.
    g.tag = "MainCamera";
    g.AddComponent<Camera>();
    return g;
  }
}
