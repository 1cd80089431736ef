/*
 * Grows the obstacle's y scale once toward maxUnitForScale while it is visible and scaleObstacle
 * is set. It then clears the flag, so the obstacle stays at that size.
 */
using UnityEngine;

public class mePootnaObstacle : meObstacleController {
	
	Transform obstacleTransform;
	
	public bool scaleObstacle;
	public float maxUnitForScale;
	
	public float speed;
	
	protected override void Start ()
	{
		obstacleTransform = transform;
		
		base.Start ();
	}
	
	protected override void FixedUpdate ()
	{
		base.FixedUpdate ();
		
		if(!GetComponent<Renderer>().isVisible)	return;
		
		if(scaleObstacle){
			// The 0.001 margin is what ends the growth, since Lerp never quite reaches its target.
			if(obstacleTransform.localScale.y <= maxUnitForScale - 0.001f){
				
				obstacleTransform.localScale = new Vector3(obstacleTransform.localScale.x, Mathf.Lerp(obstacleTransform.localScale.y, maxUnitForScale, Time.deltaTime * speed), obstacleTransform.localScale.z);
			}
			else {
				scaleObstacle = false;
			}
		}
	}
	
	
	
	protected override void OnTriggerEnter (Collider obj) {
		
		base.OnTriggerEnter(obj);
	}
}
