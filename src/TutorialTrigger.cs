/*
 * Moves the tutorial on when an object tagged Car enters this trigger.
 */
using UnityEngine;

public class TutorialTrigger : MonoBehaviour {
  public TutorialBehavior m_tuto;

  void OnTriggerEnter (Collider c) {
    if (c.tag == "Car") {
      m_tuto.NextStep();
      // Disabling the collider means this trigger advances the tutorial only once.
      GetComponent<Collider>().enabled = false;
    }
  }
}
