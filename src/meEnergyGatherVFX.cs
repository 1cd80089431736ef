/*
 * Moves an effect toward the object named krishna each frame while spinning it, then hides it
 * after a set time; Start hides it at once, so it idles until reactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class meEnergyGatherVFX : MonoBehaviour {
	private Transform playerTransform;
	private Transform localTransform;
	public GameObject playerObject;
	public float destroyTime;
	public float speed;
	public float rotationX;
	public float rotationY;
	public float rotationZ;
	private Vector3 direction;
	public Vector3 offsetHeight;
	// Use this for initialization
	void Awake () {
		playerObject = GameObject.Find("krishna");
	}

	void Start () {
		localTransform = this.transform;
		gameObject.SetActive(false);
		playerTransform = playerObject.transform;
	}

	IEnumerator WaitBeforeDisablingVFX () {
		yield return new WaitForSeconds (destroyTime);
		gameObject.SetActive(false);
	}
	// Update is called once per frame
	void LateUpdate () {
		// The offset is added before normalizing, so it shifts the aim point, and speed stays
		// fixed whatever the distance.
		direction = playerTransform.position - localTransform.position + offsetHeight;
		direction.Normalize();
		localTransform.position += direction * speed * Time.deltaTime;
		localTransform.Rotate(new Vector3(rotationX, rotationY, rotationZ) * Time.deltaTime);
		// A new timer starts every frame; the first one disables the object destroyTime seconds
		// later.
		StartCoroutine (WaitBeforeDisablingVFX());
	}
}
