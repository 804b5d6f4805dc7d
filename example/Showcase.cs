// The scenes that the menu's buttons open: "CoinGift", "Lottery" and "Selection".
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {

  public static void CoinGift() {
    CoinGift gift = Add<CoinGift>("Gift");
    gift.m_back = Back();
    gift.m_textCoin = new Text[3];
    for (int i = 0; i < 3; ++i) {
      gift.m_textCoin[i] = Add<Text>("Prize" + i);
      // Prize texts start disabled, so show prints their names without text until they are
      // enabled.
      gift.m_textCoin[i].enabled = false;
    }
    gift.m_textName = Add<Text>("Title");
    gift.m_textName.text = "Open 3 boxes";
    gift.m_textComment = Add<Text>("Comment");
    gift.m_audioSourceList = new AudioSource[7];
    // Seven AudioSources, all on the Gift object itself, reached by index through
    // m_audioSourceList.
    for (int i = 0; i < 7; ++i) {
      gift.m_audioSourceList[i] = gift.gameObject.AddComponent<AudioSource>();
    }
    for (int i = 0; i < 3; ++i) {
      BoxGift box = Add<BoxGift>("Box" + i);
      // Boxes stand at x = -5, 0 and 5 for i = 0, 1, 2.
      box.transform.position = new Vector3(-5 + 5 * i, 0, 0);
      box.gameObject.AddComponent<Collider>();
      box.m_coinGift = gift;
      // Outside the box, which hides when opened.
      box.m_particleSystem = Add<ParticleSystem>("Burst" + i);
      box.m_particleSystem.transform.position = box.transform.position;
    }
    Add<Text>("Coins").gameObject.AddComponent<CoinTextBehavior>();
  }

  public static void Lottery() {
    LotterySceneBehavior lottery = Add<LotterySceneBehavior>("Lottery");
    lottery.m_back = Back();
    // A prefab outside the scene, built anew at each load of this scene.
    lottery.m_prefabCar = CarPrefab();
    lottery.m_transformModel = new Transform[3];
    lottery.m_particlesystemConfeti = new ParticleSystem[3];
    string[] vButtons = { "Left", "Center", "Right" };
    for (int i = 0; i < 3; ++i) {
      // A copy per pass: the lambda would otherwise capture the loop's one i and see 3 for every
      // slot.
      int iSlot = i;
      GameObject slot = New("Slot" + i);
      slot.transform.position = new Vector3(-5 + 5 * i, 0, 0);
      // New keeps world position, so Box and Confetti stay at the world origin rather than at the
      // slot.
      New("Box", slot);
      lottery.m_transformModel[i] = slot.transform;
      lottery.m_particlesystemConfeti[i] = Add<ParticleSystem>("Confetti", slot);
      // Left, Center and Right call ShowCar with slots 0, 1 and 2.
      Press(New(vButtons[i]), () => lottery.ShowCar(iSlot));
    }
    lottery.m_rotationSpeed = 90;
    lottery.m_textName = Add<Text>("Name");
    lottery.m_textComment = Add<Text>("Comment");
    lottery.m_audioSource = lottery.gameObject.AddComponent<AudioSource>();
    MainCamera().AddComponent<Animator>();
    Add<Text>("Coins").gameObject.AddComponent<CoinTextBehavior>();
  }

  public static void Selection() {
    SelectionCarSceneBehavior selection = Add<SelectionCarSceneBehavior>("Selection");
    // Press returns the new object, stored as the arrow's GameObject.
    selection.m_botonLeft = Press(New("Left"), selection.ToLeft);
    selection.m_botonRight = Press(New("Right"), selection.ToRight);
    GameObject camera = MainCamera();
    // 4 up and 12 back along z from Models at the origin.
    camera.transform.position = new Vector3(0, 4, -12);
    selection.m_transformCamera = camera.transform;
    selection.m_prefabCar = CarPrefab();
    GameObject models = New("Models");
    models.transform.localEulerAngles = new Vector3(0, 90, 0);
    selection.m_transformModel = models.transform;
    selection.m_textName = Add<Text>("Name");
    selection.m_textPrize = Add<Text>("Prize");
    selection.m_rotationSpeed = 90;
    Press(New("Buy"), selection.BuyCar);
    // Unlike CoinGift and Lottery, this back button is visible from the start.
    SceneButton("Back", "Menu");
  }

  /// <summary>
  /// The back button to the menu, hidden until the prize is given.
  /// </summary>
  static GameObject Back() {
    GameObject back = SceneButton("Back", "Menu").gameObject;
    back.SetActive(false);
    return back;
  }
}
