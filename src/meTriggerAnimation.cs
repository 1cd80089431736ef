using UnityEngine;

public class meTriggerAnimation : MonoBehaviour {
	/// <summary>
	/// Only playerTransform is exposed; Start and Update do nothing.
	/// </summary>
	public Transform playerTransform;
	// Use this for initialization
	void Start () {
	}

	void Update () {

	}
}
