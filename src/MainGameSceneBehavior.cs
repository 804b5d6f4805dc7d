/*
 * Runs one round of the game. It spawns cars on random roads at gaps that shrink toward a floor,
 * rolls for coins at fixed steps of play time, counts passed cars and shows the game-over screen
 * with the record. Other objects reach the single instance through the static methods and
 * s_TheInstance, so an instance must exist before those are called. Pausing sets Time.timeScale to
 * 0, which stops every deltaTime timer here.
 */
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;

public class MainGameSceneBehavior : MonoBehaviour {

	public static MainGameSceneBehavior s_TheInstance;
	public CarCreator[] m_carCreators;
	public Animator m_cameraAnimator;
	public GameObject m_gamePause;
	public GameObject m_gameOver;
	public Text m_textTime;
  public Text m_textMaxScore;
  public Text m_textCars;
  public Text m_textCoins;

	CoinsCreator m_coinsCreator;
  int m_iLevel = 1;
  int m_iNumberOfRoads = 4;
  float m_fMinTimeInterval = 0;
  float m_fMaxTimeInterval = 0;

  [Header("Cars Settings")]
  [Range(0.9f, 0.999f)]
  public float m_adjustStep = 0.9f;
  public float m_minTimeInitial = 1.5f;
  public float m_maxTimeInitial = 2f;
  public float m_minTimeFinal = 0.2f;
  public float m_maxTimeFinal = 0.5f;

  float m_fTimeElapsed = 0;
  float m_fTimeWaiting;

  [Header("Coins Settings")]
  [Range(0f, 0.99f)]
  public float m_probCreateCoin = 0.2f;
  public float m_stepTimeCoin = 1f;
  float m_fTimeNextCoin = 0f;
  float m_fTimeTotalGame = 0f;

  bool m_bIsPlaying = true;
  int m_iScore = 0;

  int m_iCollectedCoins = 0;

	bool m_bPaused = false;

  public string m_nextLevel = "Cruce";

  void Awake () {
    if (s_TheInstance != null) {
      // Destroy on the older instance removes that component, not its GameObject; the newest
      // instance takes over the static reference.
      Destroy(s_TheInstance);							// Solo puede haber una instancia de esta clase
    }
    s_TheInstance = this;
  }

  void Start () {
    Chartboost.didDisplayInterstitial += didDisplayInterstitial;
    Chartboost.didClickInterstitial += didClickInterstitial;

    m_coinsCreator = GetComponent<CoinsCreator>();
    Transform[] vTransform = new Transform[m_carCreators.Length];
    for (int i = 0; i < m_carCreators.Length; ++i) {
      vTransform[i] = m_carCreators[i].transform;
    }
    m_coinsCreator.SetUp(vTransform, m_iNumberOfRoads);

    m_fMinTimeInterval = m_minTimeInitial;
    m_fMaxTimeInterval = m_maxTimeInitial;

    m_textCars.text = string.Empty + m_iScore + " cars";
    m_textCoins.text = string.Empty + 0;
    // The first coin roll comes after one step of play time.
    m_fTimeNextCoin = m_stepTimeCoin;

    NextCar();
  }

  void Update () {
    if (m_bIsPlaying) {
      m_fTimeTotalGame += Time.deltaTime;

      // Each time play time passes the next mark, the mark moves on one step and one roll is made;
      // with probability 0.2 and a 1 s step, that is about one coin every 5 seconds.
      if (m_fTimeTotalGame > m_fTimeNextCoin) {
        m_fTimeNextCoin += m_stepTimeCoin;

        if (UnityEngine.Random.Range(0f, 1f) < m_probCreateCoin) {
          m_coinsCreator.CreateCoin();
        }
      }
    }

    // Car spawning sits outside the m_bIsPlaying check, so cars keep coming after game over.
    m_fTimeElapsed += Time.deltaTime;

    if (m_fTimeElapsed > m_fTimeWaiting) {
      NextCar();
    }
  }

  void NextCar () {
    // The wait uses the bounds from before this call shrinks them.
    m_fTimeWaiting = UnityEngine.Random.Range(m_fMinTimeInterval, m_fMaxTimeInterval);
    m_fTimeElapsed = 0;
    // Picks a road from 0 to m_iNumberOfRoads - 1, so m_carCreators needs at least four entries.
    m_carCreators[UnityEngine.Random.Range(0, m_iNumberOfRoads)].CreateNextCar();
    // Each car multiplies both bounds by m_adjustStep, down to their floors. With the defaults the
    // minimum goes 1.5, 1.35, 1.215 and reaches 0.2 on the 20th shrink (1.5 × 0.9^20 ≈ 0.18). The
    // maximum reaches 0.5 on the 14th (2 × 0.9^14 ≈ 0.46).
    m_fMinTimeInterval = Mathf.Max(m_minTimeFinal, m_fMinTimeInterval * m_adjustStep);
    m_fMaxTimeInterval = Mathf.Max(m_maxTimeFinal, m_fMaxTimeInterval * m_adjustStep);

  }

  void GameOver () {
    m_bIsPlaying = false;
    m_gameOver.SetActive(true);
    // Floor drops the fraction, so 42.9 s shows as 42 seconds.
    m_textTime.text = "Time: " + Mathf.Floor (s_TheInstance.m_fTimeTotalGame) + " seconds";
    m_textCoins.text = "Earned coins: " + m_iCollectedCoins;
    // CheckRecord saves the new best itself when it returns true.
    if (Global.CheckRecord(m_iScore)) {
      m_textMaxScore.text = "New record: " + m_iScore;
    }
    else {
      m_textMaxScore.text = "Record: " + Global.GetRecord();
    }
    
    m_cameraAnimator.SetTrigger(Global.LABEL_TRIGGER_GAMEOVER);

    Global.LogEventGA("Game", "SessionCars", string.Empty+m_iScore, m_iScore);
    Global.LogEventGA("Game", "SessionTime", string.Empty + Mathf.Floor (s_TheInstance.m_fTimeTotalGame), (long)Mathf.Floor (s_TheInstance.m_fTimeTotalGame));
  }

  public void SwitchPause () {
    if (m_bPaused) {
      m_bPaused = false;
      Time.timeScale = 1f;
      m_gamePause.SetActive(false);
    }
    else {
      m_bPaused = true;
      Time.timeScale = 0f;
      m_gamePause.SetActive(true);
    }
  }

	public static void IncrementScore () {
    // Cars that pass after game over do not add to the score.
    if (s_TheInstance.m_bIsPlaying) {
      s_TheInstance.m_iScore++;
      s_TheInstance.m_textCars.text = string.Empty + s_TheInstance.m_iScore;
    }
  }

  public static int GetScore () {
    return s_TheInstance.m_iScore;
  }

  public static bool IsPlaying () {
    return s_TheInstance.m_bIsPlaying;
  }

  public static bool IsPaused () {
    return s_TheInstance.m_bPaused;
  }

  public static void GameEnd () {
    // The guard lets GameOver run only once, however many cars end the game.
    if (s_TheInstance.m_bIsPlaying) {
      s_TheInstance.GameOver();
    }
  }

  public static void CollectCoin () {
    // Raises both the round's counter and the saved global balance by one.
    s_TheInstance.m_iCollectedCoins ++;
    Global.AddCoins (1);
  }

  void didDisplayInterstitial (CBLocation location) {
    // Once an interstitial has shown, another is cached for the same kind of location so the next
    // one is ready.
    if (location == CBLocation.Video) { 
      Chartboost.cacheInterstitial(CBLocation.Video);
    }
    else {
      Chartboost.cacheInterstitial(CBLocation.Default);
    }
  }

  void didClickInterstitial (CBLocation location) {
    if (location == CBLocation.Video) {
      Global.LogEventGA("Ads", "ClickedVideo", string.Empty, 0);
    }
    else {
      Global.LogEventGA("Ads", "ClickedInterstitial", string.Empty, 0);
    }
  }
}
