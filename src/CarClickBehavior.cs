/*
 * Passes a click on this collider to the linked car's ClickMe.
 */
using UnityEngine;

public class CarClickBehavior : MonoBehaviour {

	public CarBehavior m_carBehavior;

	private void OnMouseDown(){
		m_carBehavior.ClickMe();
	}

}
