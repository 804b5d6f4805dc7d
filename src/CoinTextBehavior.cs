/*
 * Hands its Text to Global once at start, then disables itself.
 */
using UnityEngine;

public class CoinTextBehavior : MonoBehaviour {

	void Start () {
		Global.SetTextCoins(GetComponent<UnityEngine.UI.Text>());
		enabled = false;
	}

}
