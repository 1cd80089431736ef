/*
 * An obstacle with no behaviour of its own; both overrides only call the base versions.
 */
using UnityEngine;

public class meFireVaultObstacle : meObstacleController {

	// Use this for initialization
	protected override void Start () {
		
		base.Start();
	}
	
	protected override void OnTriggerEnter (Collider obj) {
		
		base.OnTriggerEnter(obj);
	}
}
