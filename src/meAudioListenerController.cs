/*
 * Makes sure the scene has an AudioListener when it wakes: if FindObjectOfType finds none, one is
 * added to the GameObject of the first Camera found.
 */
using UnityEngine;

public class meAudioListenerController : MonoBehaviour {

	// Use this for initialization
	void Awake () 
	{
		AudioListener audioListenerComponent = FindObjectOfType (typeof(AudioListener)) as AudioListener;

		if (audioListenerComponent != null) {
						
				} else {
			Camera cameraComponent = FindObjectOfType (typeof(Camera)) as Camera;
			cameraComponent.transform.gameObject.AddComponent<AudioListener>();
				}//end else
	
	}
	
	void Start () 
	{
	
	}
}
