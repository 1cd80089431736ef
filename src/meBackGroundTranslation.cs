using UnityEngine;

/// <summary>
/// Responsible for translating the background along the x axis, giving the impression that the player is moving.
/// In actuality, it is just the background that is moving.
/// </summary>
public class meBackGroundTranslation : MonoBehaviour {
	public float backgroundSpeed;
	private Vector3 direction = new Vector3(1 , 0 , 0);

	void Update () {
		// Moves along +x at backgroundSpeed units per second; a negative speed scrolls the other
		// way.
		transform.position += direction * backgroundSpeed * Time.deltaTime;
	}
}
