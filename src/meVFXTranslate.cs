using UnityEngine;

/// <summary>
/// Moves its object along direction at speed every frame, as meVFXRotate turns its own.
/// </summary>
public class meVFXTranslate : MonoBehaviour {
	private Transform localTransform;
	public Vector3 direction;
	public float speed;

	void Start () {
		localTransform = this.transform;
	}

	void LateUpdate () {
		localTransform.position += direction * Time.deltaTime * speed;
	}
}
