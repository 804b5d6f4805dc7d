// The coin prefab and the scenes where the game is played: "Cruce" and "Tutorial".
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {

  public static void Cruce() {
    Crossroad();
  }

  /// <summary>
  /// "Cruce" with the game held back until the tutorial's last step, a car on road 0, the
  /// trigger ahead of it and the panel of texts.
  /// </summary>
  public static void Tutorial() {
    MainGameSceneBehavior game = Crossroad();
    game.enabled = false;
    TutorialBehavior tuto = Add<TutorialBehavior>("Tutorial");
    tuto.m_MainGame = game;
    Transform road = game.m_carCreators[0].transform;
    Transform car = Object.Instantiate(game.m_carCreators[0].m_carModels[0]);
    car.name = "Car1";
    car.position = road.position;
    car.eulerAngles = road.eulerAngles;
    tuto.m_car1 = car.GetComponent<CarBehavior>();
    car.GetChild(2).gameObject.AddComponent<TutorialCar>().m_tuto = tuto;
    tuto.m_tutoPanel = New("TutoPanel");
    tuto.m_tutoTextClick = Add<Text>("TextClick", tuto.m_tutoPanel);
    tuto.m_tutoTextClick.text = "Tap a car to stop it, tap again to start it";
    tuto.m_tutoTextSwap = Add<Text>("TextSwap", tuto.m_tutoPanel);
    tuto.m_tutoTextSwap.text = "Swipe a car forward to speed it up";
    tuto.m_tutoTextSwap.enabled = false;
    tuto.m_tutoPanel.SetActive(false);
    TutorialTrigger trigger = Add<TutorialTrigger>("TutorialTrigger");
    trigger.m_tuto = tuto;
    trigger.gameObject.AddComponent<Collider>();
    trigger.transform.position = road.position + road.forward * 10;
  }

  /// <summary>
  /// Four roads 60 long with their exits, crossing at the centre: 0 and 1 along z, 2 and 3 along
  /// x, one lane each way; the camera looks down on them.
  /// </summary>
  static MainGameSceneBehavior Crossroad() {
    Transform car = CarPrefab();
    MainGameSceneBehavior game = Add<MainGameSceneBehavior>("Game");
    game.m_carCreators = new CarCreator[4];
    float[] vAngles = { 0, 180, 90, 270 };
    for (int i = 0; i < 4; ++i) {
      CarCreator road = game.m_carCreators[i] = Add<CarCreator>("Road" + i);
      road.m_carModels = new Transform[] { car };
      road.m_idRoad = i;
      road.transform.localEulerAngles = new Vector3(0, vAngles[i], 0);
      road.transform.position = road.transform.forward * -30 - road.transform.right * 2;
      CarRecycler exit = Add<CarRecycler>("Exit" + i);
      exit.gameObject.AddComponent<Collider>();
      exit.transform.position = road.transform.position + road.transform.forward * 60;
    }
    game.gameObject.AddComponent<CoinsCreator>().m_coinPrefab = CoinPrefab();
    GameObject camera = MainCamera();
    camera.transform.position = Vector3.up * 60;
    game.m_cameraAnimator = camera.AddComponent<Animator>();
    camera.AddComponent<CameraHorizontalFOV>();

    game.m_textCars = Add<Text>("Cars");
    game.m_textCoins = Add<Text>("Coins");
    game.m_textCoins.gameObject.AddComponent<CoinTextBehavior>();
    Add<Text>("FPS").gameObject.AddComponent<ShowFPS>();
    Press(New("Pause"), game.SwitchPause);
    game.m_gamePause = New("PausePanel");
    Press(New("Resume", game.m_gamePause), game.SwitchPause);
    SceneButton("Quit", "Menu", game.m_gamePause);
    game.m_gamePause.SetActive(false);

    game.m_gameOver = New("GameOverPanel");
    game.m_textTime = Add<Text>("Time", game.m_gameOver);
    game.m_textMaxScore = Add<Text>("Record", game.m_gameOver);
    ButtonGameOver button = Add<ButtonGameOver>("Continue", game.m_gameOver);
    Press(button.gameObject, button.PressMe);
    button = Add<ButtonGameOver>("Retry", game.m_gameOver);
    button.m_nextScene = "Cruce";
    Press(button.gameObject, button.PressMe);
    game.m_gameOver.SetActive(false);
    return game;
  }

  /// <summary>
  /// A free coin is hidden and cannot be touched until CoinBehavior.Show puts it on a road.
  /// </summary>
  static Transform CoinPrefab() {
    GameObject coin = Prefab("Coin");
    coin.tag = Global.LABEL_TAG_COIN;
    coin.AddComponent<Collider>().enabled = false;
    CoinBehavior behavior = coin.AddComponent<CoinBehavior>();
    behavior.m_graphic = New("Graphic", coin);
    behavior.m_graphic.SetActive(false);
    behavior.m_audioSource = coin.AddComponent<AudioSource>();
    return coin.transform;
  }
}
