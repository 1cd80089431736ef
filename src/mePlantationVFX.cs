/*
 * Pauses the particle system once playback reaches 0.95 seconds, freezing the particles in place.
 */
using UnityEngine;

public class mePlantationVFX : MonoBehaviour {
	
	private ParticleSystem particle;
	
	void Start () {
		particle = this.GetComponent<ParticleSystem> ();
	}
	
	
	void Update () {
		if(particle.time >= 0.95f) {
			particle.Pause ();
		}
	}
}
