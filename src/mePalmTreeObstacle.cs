/*
 * On player contact, after the base effects, this obstacle also deactivates its parent object, so
 * it needs a parent.
 */
using UnityEngine;

public class mePalmTreeObstacle : meObstacleController {

	// Use this for initialization
	protected override void Start () {
		
		base.Start();
	}
	
	protected override void OnTriggerEnter (Collider obj) {
		
		base.OnTriggerEnter(obj);
		
		if(obj.transform.GetComponent<mePlayerMovementController>() != null)
		gameObject.transform.parent.gameObject.SetActive(false);
	}
}
