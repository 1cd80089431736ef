/*
 * Declares an empty component class with no fields or methods of its own.
 */
using UnityEngine;

public class mePlatformExitCheck : MonoBehaviour {
	
	
}
