/*
 * Scores a point when a car enters the trigger; a car that collides is disabled and parked
 * off-screen for CarCreator to reuse.
 */
using UnityEngine;

public class CarRecycler : MonoBehaviour {

	private void OnTriggerEnter( Collider c ){
		if(c.tag == Global.LABEL_TAG_CAR){
			MainGameSceneBehavior.IncrementScore();
		}
	}

	private void OnCollisionEnter( Collision c ){
		if(c.transform.tag == Global.LABEL_TAG_CAR){
			c.transform.GetComponent<CarBehavior>().enabled = false;
			c.transform.localPosition = Vector3.back * 1000;
		}
	}
}
