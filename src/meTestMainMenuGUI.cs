/*
 * Logs each frame, after all Update calls, how many active Animator objects are loaded.
 */
using UnityEngine;
public class meTestMainMenuGUI : MonoBehaviour {

	void LateUpdate () {
		Debug.Log(FindObjectsOfType(typeof(Animator)).Length);
	}
}
