/*
 * Deactivates its object once the attached particle system stops playing.
 */
using UnityEngine;

public class meVFXActivationHandler : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	void LateUpdate () {
		if(!this.GetComponent<ParticleSystem>().isPlaying) {
			gameObject.SetActive(false);
		}
	}
}
