/*
 * Drives a group of obstacles by presentFallingType, only while its renderer is visible. Spike and
 * Boulder arm every listed falling obstacle once the player object, found by name in Start, comes
 * within distanceToCheck. SwingingBall rocks this object about z between plus and minus
 * swingBallAngle. Piston moves a child transform between the local heights of two marker
 * transforms. None does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class meFallingObstacleManager : MonoBehaviour {
	
	public List<meFallingObstacle> fallingObjects;
	
	Transform playerTransform;
	Transform objTransform;
	
	public MeshRenderer renderer;
	
	public enum FallingObstacleType{
	
		None,
		Spike,
		Boulder,
		SwingingBall,
		Piston
	}
	
	public FallingObstacleType presentFallingType;
	
	public Transform pistonTransform;
	public Transform pistonStart;
	public Transform pistonEnd;
	
	public float distanceToCheck;
	
	bool moveLeft;
	bool moveRight = true;
	
	public float swingBallAngle;
	float angle;
	public float swingBallspeed;
	
	bool moveDown = true;
	bool moveUp;
	
	public float pistonSpeed;
	
	// Use this for initialization
	void Start () {
		
		// Find returns null when no scene object has this exact name, and reading .transform on
		// null throws.
		playerTransform = GameObject.Find("krishna").transform;
		objTransform = transform;
		
		angle = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!renderer.isVisible)	return;
		
		switch(presentFallingType){
		
		case FallingObstacleType.Boulder :
			if(renderer.isVisible){
				if((playerTransform.position - objTransform.position).magnitude < distanceToCheck && fallingObjects.Count > 0){
					for(int i = 0;i < fallingObjects.Count;i++){
						fallingObjects[i].isFalling = true;
					}
				}
			}
			
			break;
			
		case FallingObstacleType.Spike :
			if((playerTransform.position - objTransform.position).magnitude < distanceToCheck && fallingObjects.Count > 0){
				for(int i = 0;i < fallingObjects.Count;i++){
					fallingObjects[i].isFalling = true;
				}
			}
			
			break;
			
		case FallingObstacleType.SwingingBall :
			
			// The angle starts at 0 and changes by swingBallspeed * dt per frame. At speed 60 and
			// dt 0.02 that is 1.2 degrees, so each flip happens one step past the limit, up to 1.2
			// degrees beyond it.
			if(moveRight){
				
				if(angle <= swingBallAngle){
					angle += swingBallspeed * Time.deltaTime;
					objTransform.eulerAngles = new Vector3(0, 0, angle);
				}
				else {
					moveLeft = true;
					moveRight = false;
				}
			}
			else if(moveLeft){
				
				if(angle >= -swingBallAngle){
					angle -= swingBallspeed * Time.deltaTime;
					objTransform.eulerAngles = new Vector3(0, 0, angle);
				}
				else {
					moveRight = true;
					moveLeft = false;
				}
			}
			
			break;
			
		case FallingObstacleType.Piston :
			
			if(moveDown && pistonTransform != null){
				// Heights are compared as absolute local y values, and Translate moves the piston
				// in its own local space.
				if(Mathf.Abs(pistonTransform.localPosition.y) < Mathf.Abs(pistonEnd.localPosition.y)){
					pistonTransform.Translate(Vector3.down * pistonSpeed * Time.deltaTime);
				}
				else {
					moveUp = true;
					moveDown = false;
				}
			}
			else if(moveUp && pistonTransform != null){
				if(Mathf.Abs(pistonTransform.localPosition.y) > Mathf.Abs(pistonStart.localPosition.y)){
					pistonTransform.Translate(Vector3.up * pistonSpeed * Time.deltaTime);
				}
				else {
					moveUp = false;
					moveDown = true;
				}
			}
			
			break;
		}
		
	}
}
