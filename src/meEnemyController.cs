using UnityEngine;

/// <summary>
/// Base for enemies: touching one hurts the player by damageRate, and a stone that hits it kills
/// it.
/// </summary>
public class meEnemyController : MonoBehaviour {
	public GameObject meshObject;
	public float damageRate;
	protected meLevelController levelController;

	protected virtual void Start() {
		levelController = FindObjectOfType(typeof(meLevelController)) as meLevelController;
	}

	protected virtual void OnTriggerEnter(Collider collider) {
		if (collider.gameObject.GetComponent<meProjectileStone>() != null) {
			levelController.numberOfEnemiesKilled++;
			gameObject.SetActive(false);
		}
	}
}
