/*
 * A falling obstacle that drops at speed per second once isFalling is set and more than timeSet
 * seconds have passed since Start. It destroys itself on touching a ground or platform collider.
 */
using UnityEngine;

public class meFallingObstacle : meObstacleController {
	
	Transform fallingTransform;
	
	public bool isFalling;
	
	public float speed;
	public float timeSet;
	
	float counter;
	
	// Use this for initialization
	protected override void Start () {
		
		base.Start();
		
		fallingTransform = transform;
		
		counter = 0;
	}
	
	protected override void FixedUpdate () {
		
		base.FixedUpdate ();
		
		// Both conditions must hold. With timeSet 2, an obstacle armed after 0.5 seconds still
		// waits until the counter passes 2.
		if(isFalling && counter > timeSet){
			fallingTransform.position += Vector3.down * speed * Time.deltaTime;
		}
		
		counter += Time.deltaTime;	
	}

	protected override void OnTriggerEnter (Collider collider)
	{
		base.OnTriggerEnter (collider);
	
		meGround groundCollider = collider.transform.GetComponent<meGround>();
		mePlatform platformCollider = collider.transform.GetComponent<mePlatform>();
		
		if(groundCollider != null || platformCollider != null){
			Destroy(gameObject);
		}
	}
}
