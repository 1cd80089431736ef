/*
 * Moves a platform in a straight line between two marker transforms while its renderer is visible.
 * A one-way platform steps toward the end point only while its meSurface reports player contact,
 * and it stops there. Otherwise the platform travels back and forth, reversing when it arrives at
 * either end.
 */
using UnityEngine;

public class mePlatformMovable : MonoBehaviour {
	
	enum Movement{
		None,
		EndPoint,
		StartPoint
	}
	
	public Transform platformTransform;
	
	public Transform endPoint;
	public Transform startPoint;
	
	public MeshRenderer rendererMesh;
	
	public bool uniDirectionPlatform;
	
	public float speed;
	
	Transform translateTo;
	
	Vector3 direction;
	
	Vector3 directionToEndPoint;
	Vector3 directionToStartPoint;
	
	Movement presentMovement;
	
	// Use this for initialization
	void Start () {
		presentMovement = Movement.EndPoint;
		
		// Both unit directions are fixed here from the markers' positions at Start.
		directionToEndPoint = endPoint.position - startPoint.position; 
		directionToEndPoint.Normalize();
		
		directionToEndPoint.x = directionToEndPoint.x * 1;
		
		directionToStartPoint = startPoint.position - endPoint.position; 
		directionToStartPoint.Normalize();
		
		directionToStartPoint.x = directionToStartPoint.x * 1;
	}
	
	void FixedUpdate () {
		
		if(!rendererMesh.isVisible)	return;
		
		if(uniDirectionPlatform){
			if(platformTransform.GetComponent<meSurface>().isPlayerTouching){
				// Arrival means the distance rounds to 0, which holds below 0.5 units and at
				// exactly 0.5, since Mathf.Round rounds halves to even. At speed 2 and dt 0.02 the
				// platform moves 0.04 units per step and stops inside that band, not exactly on
				// the point.
				if(Mathf.Round((endPoint.position - platformTransform.position).magnitude) != 0){
					// The directions are in world space, so the step is added to the world position.
					platformTransform.position += speed * directionToEndPoint * Time.deltaTime;
				}	
			}
			
			return;
		}
		
		switch(presentMovement){
		
		case Movement.EndPoint :
			if(Mathf.Round((endPoint.position - platformTransform.position).magnitude) != 0){
				platformTransform.position += speed * directionToEndPoint * Time.deltaTime;
			}
			else {
				// The frame that reverses direction does not move the platform.
				presentMovement = Movement.StartPoint;
			}
			
			break;
			
		case Movement.StartPoint :
			if(Mathf.Round((startPoint.position - platformTransform.position).magnitude) != 0){
				platformTransform.position += speed * directionToStartPoint * Time.deltaTime;
			}
			else {
				presentMovement = Movement.EndPoint;
			}
			
			break;
		}
	}
}
