using UnityEngine;

/// <summary>
/// On each level grid button: the key shown on the next level that can be unlocked.
/// </summary>
public class meLevelFullyCompletedHandler : MonoBehaviour {
	public GameObject KeytoUnlock;
}
