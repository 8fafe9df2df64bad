/*
 * Ends the game for anything entering this trigger, playing a splash first if it is named Bridge.
 */
using UnityEngine;

public class GroundController : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		if (other.gameObject.name == "Bridge") {
			other.gameObject.GetComponent<BridgeController> ().playSplash();
		}
		GameManager.SetGameOver(other.gameObject);
		Debug.Log("Collide from Plane");
	}

}
