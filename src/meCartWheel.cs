/*
 * A rolling wheel obstacle. While visible it spins about z, moves left at wheelSpeed and keeps its
 * own AudioSource audible. When unseen it mutes that source, and once it has been seen it is
 * deactivated.
 */
using UnityEngine;

public class meCartWheel : meObstacleController {
	
	public float angle = 30;
	public float rotationSpeed = 10;
	public float wheelSpeed = 10;
	
	Transform wheelTransform;
	
	GameObject hitVfx;
	
	public bool disableBounce;
	
	[HideInInspector] public bool isActive;
	
	// Use this for initialization
	protected override void Start () {
		base.Start ();
		
		wheelTransform = transform;
		
		if (disableBounce) {
			// With the physic material cleared, the collider uses the default material instead of
			// the assigned one.
			GetComponent<Collider>().material = null;
		}
	}
	
	protected override void FixedUpdate () {
		base.FixedUpdate ();
		

		if (!GetComponent<Renderer>().isVisible) {
			GetComponent<AudioSource>().volume = 0;
			// A wheel that has been seen goes on to the branch below that switches it off.
			if (!isActive) return;
		}
		PlayTheAudio ();
		
		if(wheelTransform.GetComponent<Renderer>().isVisible){
			// With the defaults 30 and 10, the wheel turns 300 degrees per second.
			wheelTransform.Rotate(Vector3.forward, Time.deltaTime * angle * rotationSpeed);
			
			wheelTransform.position += Vector3.left * wheelSpeed * Time.deltaTime;
			
			isActive = true;
		}
		else if(!wheelTransform.GetComponent<Renderer>().isVisible && isActive){
			gameObject.SetActive(false);
		}
	}
	
	protected override void OnTriggerEnter (Collider obj)
	{
		base.OnTriggerEnter (obj);
	}
}
