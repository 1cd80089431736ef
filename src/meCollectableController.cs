using UnityEngine;

/// <summary>
/// A pickup. The player adds its energy on touch; the pickup then hides itself.
/// </summary>
public class meCollectableController : MonoBehaviour {
	public enum CollectableType {
		Fruit
	}

	public CollectableType presentType;
	public float eneryGainRate;

	void OnTriggerEnter(Collider collider) {
		if (collider.gameObject.GetComponent<mePlayerController>() != null) {
			gameObject.SetActive(false);
		}
	}
}
