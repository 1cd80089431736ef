using UnityEngine;

/// <summary>
/// Marks where the camera's viewport change starts and where it stops before the boss fight.
/// </summary>
public class meCameraViewPortTrigger : MonoBehaviour {
	public enum ViewportTransition {
		Start,
		Stop
	}

	public ViewportTransition presentViewPortType;
}
