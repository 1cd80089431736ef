/*
 * Turns collisions of the player's leg collider into ground and curve flags on the first
 * mePlayerMovement found in the scene. Enter checks meSurface before the curve components and
 * returns at the first match, so an object carrying meSurface only sets the ground flags. Exit
 * clears the ground flags for meGround, mePlatformMovable or mePlatform, and clears only the
 * upward curve flag; the downward flag is cleared on entering a surface or an upward curve.
 */
using UnityEngine;
 	
public class mePlayerLegCollider : MonoBehaviour 
{
	private mePlayerMovement playerMovement;
	private void Awake()
	{
		playerMovement =FindObjectOfType(typeof(mePlayerMovement))as mePlayerMovement;
	}
	void OnCollisionEnter(Collision collision)
	{
		GameObject collidedObj= collision.gameObject;
		if(collidedObj.GetComponent<meSurface>() !=null)
		{
			playerMovement.touchingSurface=true;
			playerMovement.isGrounded =true;
			playerMovement.isCurveSurfaceDownward = false;
			return;
		}
		if(collidedObj.gameObject.GetComponent<meCurvePlatformUpward>()!=null)
		{
            	
			playerMovement.isCurveSurfaceUpward = true;
			playerMovement.isCurveSurfaceDownward = false;
			return;
		}
		if(collidedObj.gameObject.GetComponent<meCurvePlatformDownward>()!=null)							
		{
			playerMovement.isCurveSurfaceUpward = false;
			playerMovement.isCurveSurfaceDownward = true;
			return;
		}
	}
	void OnCollisionExit(Collision collision)
    {
		GameObject collidedObj= collision.gameObject;
		if((collidedObj.GetComponent<meGround>() !=null) ||(collidedObj.GetComponent<mePlatformMovable>()!=null))
		{
			playerMovement.touchingSurface=false;
			playerMovement.isGrounded =false;
			return;
		}
		if(collidedObj.GetComponent<mePlatform>()!=null)
		{
			playerMovement.touchingSurface=false;
			playerMovement.isGrounded =false;
			return;
		}
		if(collidedObj.GetComponent<meCurvePlatformUpward>()!=null)
		{
			playerMovement.isCurveSurfaceUpward = false;
			return;
		}
	}
}
