/*
 * Halts the player when its movement controller enters this trigger, clearing both target and
 * current speed, unless a jump has been triggered.
 */
using UnityEngine;

public class meStopPlayerTranslationTrigger : MonoBehaviour {
	private mePlayerMovementController playerMovement;
	// Use this for initialization
	void Start () {
	}

	void OnTriggerEnter(Collider collider) {
		playerMovement = collider.gameObject.GetComponent<mePlayerMovementController>();
		if(playerMovement != null && playerMovement.jumpTriggered == false) {
			playerMovement.targetSpeed = 0.0f;
			playerMovement.currentSpeed = 0.0f;
		}
	}
}
