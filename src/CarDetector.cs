/*
 * A car entering this trigger gets m_myBehavior as its back car; leaving unlinks them.
 */
using UnityEngine;

public class CarDetector : MonoBehaviour {

	public CarBehavior m_myBehavior;

	private void OnTriggerEnter( Collider c ){
		if(c.tag == Global.LABEL_TAG_CAR){
			c.GetComponent<CarBehavior>().SetBackCar(m_myBehavior);
		}
	}

	private void OnTriggerExit( Collider c ){
		if(c.tag == Global.LABEL_TAG_CAR){
			c.GetComponent<CarBehavior>().RemoveBackCar(m_myBehavior);
		}
	}

}
