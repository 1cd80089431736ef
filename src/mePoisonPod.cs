/*
 * Pulses a poison pod's y scale while it is visible. The scale eases from the original height
 * toward that height plus scaleFactor and back, with the other axes kept.
 */
using UnityEngine;

public class mePoisonPod : meObstacleController {
	
	enum PoisonPodScaleSequence{
		None,
		ScaleUp,
		ScaleDown
	}
	
	Transform objTransform;
	
	public float speed;
	public float scaleFactor;
	
	Vector3 originalScale;
	Vector3 newScale;
	
	PoisonPodScaleSequence presentSequence;
	
	// Use this for initialization
	protected override void Start () {
		
		base.Start();
		
		objTransform = transform;
		
		newScale = transform.localScale + new Vector3(0, scaleFactor, 0);
		originalScale = transform.localScale;
		
		presentSequence = PoisonPodScaleSequence.ScaleUp;
	}
	
	protected override void FixedUpdate () {
		
		base.FixedUpdate ();
		
		if(!GetComponent<Renderer>().isVisible)	return;
		
		switch(presentSequence){
		
		case PoisonPodScaleSequence.ScaleUp :
			
			// Lerp only approaches its target, so each phase ends a tenth of scaleFactor short.
			// With original y 1 and scaleFactor 0.5, the pod turns down once y passes 1.45 and
			// turns up once y falls to 1.05. At speed 5 and dt 0.02, each step closes 10% of the
			// gap. With scaleFactor 0 the pod stays in ScaleUp without changing.
			if(objTransform.localScale.y <= newScale.y - scaleFactor/10f){
				
				float scaleUpY = Mathf.Lerp(objTransform.localScale.y, newScale.y, Time.deltaTime * speed);
				
				objTransform.localScale = new Vector3(objTransform.localScale.x, scaleUpY, objTransform.localScale.z);
			}	
			else {
				presentSequence = PoisonPodScaleSequence.ScaleDown;
			}
			
			break;
			
		case PoisonPodScaleSequence.ScaleDown :
			
			if(objTransform.localScale.y > originalScale.y + scaleFactor/10f){
				
				float scaleDownY = Mathf.Lerp(objTransform.localScale.y, originalScale.y, Time.deltaTime * speed);
				
				objTransform.localScale = new Vector3(objTransform.localScale.x, scaleDownY, objTransform.localScale.z);
			}	
			else {
				presentSequence = PoisonPodScaleSequence.ScaleUp;
			}
			
			break;
		}
	}
	
	protected override void OnTriggerEnter (Collider obj)
	{
		base.OnTriggerEnter (obj);
	}
	
	
}
