/*
 * Start and Update are empty, so this component does nothing at run time.
 */
using UnityEngine;

public class meMenuButtonOrientationController : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	
	}
}
