/*
 * Clicking this object's collider moves the linked tutorial on one step.
 */
using UnityEngine;

public class TutorialCar : MonoBehaviour {
  public TutorialBehavior m_tuto;

  void OnMouseDown () {
    m_tuto.NextStep();
  }
}
