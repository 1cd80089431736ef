using UnityEngine;

public class meDeactivatingPlayerCollider : MonoBehaviour {

	void OnTriggerEnter(Collider collider) {
		// This disables the entering player's Collider, not this trigger.
		if(collider.gameObject.GetComponent<mePlayerController>() != null) {
			//if it's the player object that has entered in the collider then our job is done and we turn off the collider
			collider.gameObject.GetComponent<Collider>().enabled = false;
		}
	}
}
