/*
 * An obstacle that behaves exactly like the base controller. Both overrides call the base version
 * and then switch on presentType into cases that hold no code, so no type adds any effect.
 */
using UnityEngine;

public class meGenericObstacle : meObstacleController {
	
	Transform localTransfom;
	
	// Use this for initialization
	protected override void Start () {
		
		base.Start();
	}
	
	protected override void FixedUpdate () {
		
		base.FixedUpdate();
	
		switch(presentType){
		
		case obstacleType.Carnivorous :
			
			break;
			
		case obstacleType.Snake :
			
			
			
			break;
			
		case obstacleType.AntHill :
			
			break;
		}
	}

	protected override void OnTriggerEnter (Collider obj)
	{
		base.OnTriggerEnter (obj);
		
		switch(presentType){
		
		case obstacleType.Carnivorous :
			
			break;
			
		case obstacleType.Mushroom :
			
			break;
			
		case obstacleType.AntHill :
			
			break;
		}
	}
	
}
