/*
 * Runs a single car draw. ShowCar turns the camera toward one of three slots and picks a random
 * car from the full list. It unlocks the car if it is new, charges 100 coins and puts a spinning
 * copy in the slot. The component's enabled flag both gates the rotation in Update and blocks a
 * second draw.
 */
using UnityEngine;
using UnityEngine.UI;

public class LotterySceneBehavior : MonoBehaviour {

  public GameObject m_back;
  public Transform m_prefabCar;
  public Transform[] m_transformModel;
  public ParticleSystem[] m_particlesystemConfeti;
  public float m_rotationSpeed;
  public Text m_textName;
  public Text m_textComment;
  public AudioSource m_audioSource;

  Animator m_animatorCamera;
  Transform m_transformCar;
  string m_sModel = string.Empty;
  int m_iModel = -1;

  void Start () {
    m_animatorCamera = Camera.main.transform.GetComponent<Animator>();
    // Stays off until ShowCar, so Update never rotates a car that does not exist yet.
    enabled = false;
  }

  void Update () {
    m_transformCar.Rotate(Vector3.up * m_rotationSpeed * Time.deltaTime);
  }

  public void ShowCar (int iId) {
    // The first call enables the component, so every later call does nothing.
    if (!enabled) {
      enabled = true;

      // iId 0, 1 or 2 selects the camera trigger, the confetti system and the slot transform; any
      // other value fires no trigger and still indexes both arrays.
      switch (iId) {
      case 0:
        m_animatorCamera.SetTrigger(Global.LABEL_TRIGGER_LEFT);
        break;
      case 1:
        m_animatorCamera.SetTrigger(Global.LABEL_TRIGGER_CENTER);
        break;
      case 2:
        m_animatorCamera.SetTrigger(Global.LABEL_TRIGGER_RIGHT);
        break;
      }
      // Integer Random.Range excludes the upper bound, so any of the 25 ids can come up, including
      // the three free cars, which always report as already available.
      m_iModel = Random.Range(0, Global.CARS_ID.Length);
      m_sModel = Global.CARS_ID[m_iModel];

      m_textName.text = m_sModel;
       
      // SONIDOS
      m_audioSource.Play();

      // CONFETI
      m_particlesystemConfeti[iId].Play();

      if (Global.IsAvailable (m_sModel)) {
        m_textComment.text = "Car already available";
        Global.LogEventGA("Lottery", "Car repeated", string.Empty + m_sModel, m_iModel);
      }
      else {
        m_textComment.text = "New car added";
        Global.SetCarAvailable(m_sModel);
        Global.LogEventGA("Lottery", "Car new", string.Empty + m_sModel, m_iModel);
      }

      // PLAY WITH THE CARS  ///
      m_transformCar = Instantiate(m_prefabCar, transform);
      m_transformCar.GetComponent<CarBehavior>().SelectNewModel(m_iModel);
      m_transformCar.eulerAngles = m_transformModel[iId].eulerAngles;
      m_transformCar.position = m_transformModel[iId].position;
      m_transformCar.localScale = m_transformModel[iId].localScale;
      // Hides the slot's first child so the spawned car takes its place.
      m_transformModel[iId].GetChild(0).gameObject.SetActive(false);

      // Charged whether the car was new or a repeat.
      Global.ExpendCoins(100);
      m_back.SetActive(true);
    }
  }
}
