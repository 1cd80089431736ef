/*
 * When the player controller collides with this platform, it stores the collision and adds
 * touchPosition to meCameraController.TargetPositionHandler; touchPosition returns the collision's
 * first contact point. Each such collision adds one more subscription.
 */
using UnityEngine;

public class mePlatform : MonoBehaviour {
	
	public Vector3 targetPosition;
	
	Collision collisionBody;
	
	Vector3 touchPosition(){
		return collisionBody.contacts[0].point;
	}
	
	void OnCollisionEnter(Collision collision){
		
		mePlayerController playerBody = collision.gameObject.GetComponent<mePlayerController>();
		
		if(playerBody != null){
			
			collisionBody = collision;
			
			meCameraController.TargetPositionHandler += touchPosition;
		}
	}
}
