/*
 * Moves a cart obstacle left and spins its four wheels while its renderer is visible. The first
 * time the cart is unseen after having been seen, it is deactivated.
 */
using UnityEngine;

public class meCartObstacle : meObstacleController {
	
	public Transform wheelOne;
	public Transform wheelTwo;
	public Transform wheelThree;
	public Transform wheelFour;
	
	Transform cartTransform;
	
	public Renderer rendererMesh;
	
	bool isActive;
	
	public float angle;
	public float rotationSpeed;
	public float cartSpeed;
	
	// Use this for initialization
	protected override void Start () {
		
		base.Start();
		
		cartTransform = transform;
	}
	
	protected override void FixedUpdate () {
		base.FixedUpdate();
		
		if(rendererMesh.isVisible){
		
			if(wheelOne != null && wheelTwo != null){
				// Each step turns a wheel dt * angle * rotationSpeed degrees about z. With angle
				// 30, rotationSpeed 10 and dt 0.02, that is 6 degrees.
				wheelOne.Rotate(Vector3.forward, Time.deltaTime * angle * rotationSpeed);
				wheelTwo.Rotate(Vector3.forward, Time.deltaTime * angle * rotationSpeed);
				wheelThree.Rotate(Vector3.forward, Time.deltaTime * angle * rotationSpeed);
				wheelFour.Rotate(Vector3.forward, Time.deltaTime * angle * rotationSpeed);
			}
			
			cartTransform.position += Vector3.left * cartSpeed * Time.deltaTime;
			
			isActive = true;
		}
		else if(!rendererMesh.isVisible && isActive){
			gameObject.SetActive(false);
		}
	}

	protected override void OnTriggerEnter (Collider obj)
	{
		base.OnTriggerEnter (obj);
	}
}
