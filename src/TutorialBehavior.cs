/*
 * Walks the first-play tutorial through its steps. Each NextStep call, from a TutorialCar click or
 * a TutorialTrigger hit, moves on one step. From INIT it shows the panel and freezes time. From
 * FIRST_TEXT it swaps the click text for the swap text. From SECOND_TEXT it hides the panel,
 * enables the main game script, restores time and records the tutorial as done. FINISHED ignores
 * any further calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialBehavior : MonoBehaviour {

  public MainGameSceneBehavior m_MainGame;
  public CarBehavior m_car1;
  public GameObject m_tutoPanel;
  public Text m_tutoTextClick;
  public Text m_tutoTextSwap;
  Steps m_step;

  void Start () {
    // Position and rotation are saved around Setup and Reset so the car stays where it was placed
    // in the scene.
    Vector3 pos = m_car1.transform.position;
    Vector3 rot = m_car1.transform.eulerAngles;
    m_car1.Setup(1, 0);
    m_car1.Reset();
    m_car1.transform.position = pos;
    m_car1.transform.eulerAngles = rot;
  }

  public void NextStep () {
    switch (m_step) {
    case Steps.INIT:
      FirstText();
      break;
    case Steps.FIRST_TEXT:
      SecondText();
      break;
    case Steps.SECOND_TEXT:
      Finish();
      break;
    case Steps.FINISHED:
      break;
    default:
      Debug.Log("Error at Tutorial Behavior: m_step is not valid");
      break;
    }
  }

  void FirstText () {
    m_step = Steps.FIRST_TEXT;
    m_tutoPanel.SetActive(true);
    // With timeScale at 0, everything driven by scaled time stays frozen until the next step.
    Time.timeScale = 0f;
  }

  void SecondText () {
    m_step = Steps.SECOND_TEXT;
    m_tutoTextClick.enabled = false;
    m_tutoTextSwap.enabled = true;
    Time.timeScale = 0f;
  }

  void Finish () {
    m_step = Steps.FINISHED;
    m_tutoPanel.SetActive(false);
    m_MainGame.enabled = true;				// Activar el script general del juego
    Time.timeScale = 1f;
    // Saved, so RunTutorial returns false from now on.
    Global.TutorialDone();
  }

  private enum Steps : int {
    INIT = 0,				// Al comieno del cruce
    FIRST_TEXT,				// Despues de pulsar
    SECOND_TEXT,            // Despues de haber cambiado a un nuevo carril
    FINISHED                // Tutorial terminado
  }
}
