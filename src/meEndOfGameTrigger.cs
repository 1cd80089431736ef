/*
 * Shows the assigned loading screen object when an object carrying a player controller enters this
 * trigger.
 */
using UnityEngine;

public class meEndOfGameTrigger : MonoBehaviour {
	public GameObject loadingScreenObj;

	void OnTriggerEnter(Collider obj) {
		if(obj.gameObject.GetComponent<mePlayerController>() != null) {
			loadingScreenObj.SetActive(true);
		}
	}
}
