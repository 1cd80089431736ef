/*
 * Spins the object each frame by rotateX/Y/Z degrees per second times speed, skipping frames where
 * doRendererCheck is set and no camera sees the renderer.
 */
using UnityEngine;

public class meVFXRotate : MonoBehaviour {
	private Transform localTransform;
	public bool doRendererCheck;
	public float rotateX;
	public float rotateY;
	public float rotateZ;
	public float speed;
	// Use this for initialization
	void Start () {
		localTransform = this.transform;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(doRendererCheck && !this.GetComponent<Renderer>().isVisible) {
			return;
		}
		else {
			// rotateY 90 with speed 2 turns 180 degrees per second.
			localTransform.Rotate(new Vector3(rotateX , rotateY , rotateZ) * Time.deltaTime * speed);
		}
	}
}
