/*
 * Tags a surface with its kind. A PlatformMovable surface sets isPlayerTouching when the player
 * controller collides with it, and nothing here clears the flag.
 */
using UnityEngine;

public class meSurface : MonoBehaviour {
	
	public enum TypeofSurface{
		None,
		Ground,
		Platform,
		CurvePlatformUp,
		CurvePlatformDown,
		PlatformMovable
	}
	
	public bool isPlayerTouching;
	
	public TypeofSurface presentSurface;
	
	void OnCollisionEnter(Collision collision){
		
		mePlayerController playerScript = collision.gameObject.GetComponent<mePlayerController>();
		
		if(presentSurface == TypeofSurface.PlatformMovable){
			if(playerScript != null){
				isPlayerTouching = true;
			}
		}
	}
}
