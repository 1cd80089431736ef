using UnityEngine;

/// <summary>
/// A moral: touching it hurts the player by damageRate, and a stone that hits it completes it.
/// </summary>
public class meMoralController : MonoBehaviour {
	public float damageRate;
	private meLevelController levelController;

	void Start() {
		levelController = FindObjectOfType(typeof(meLevelController)) as meLevelController;
	}

	void OnTriggerEnter(Collider collider) {
		if (collider.gameObject.GetComponent<meProjectileStone>() != null) {
			levelController.numberOfMoralCompleted++;
			gameObject.SetActive(false);
		}
	}
}
