using UnityEngine;

public class meVFXController : MonoBehaviour {
	Transform particleTransform;
	
	// Use this for initialization
	void Start () {
		particleTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Destroys the object once an active particle system has stopped.
		if(!particleTransform.GetComponent<ParticleSystem>().isPlaying && particleTransform.gameObject.activeSelf) {
			Destroy (gameObject);
		}
	}
}
