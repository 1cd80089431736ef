using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The in-level pause button. A tap on it, once per touch, pauses the level; Resume on the pause
/// screen clears both flags again.
/// </summary>
public class mePauseButton : MonoBehaviour {
	public bool touchedOnce;
	public bool isPressed;
	public List<GameObject> hudElements;
	private meLevelController levelController;

	void Start() {
		levelController = FindObjectOfType(typeof(meLevelController)) as meLevelController;
	}

	void Update() {
		for (int i = 0; i < Input.touchCount && !touchedOnce; i++) {
			Ray ray = Camera.main.ScreenPointToRay(Input.touches[i].position);
			RaycastHit hit;
			if (GetComponent<Collider>().Raycast(ray, out hit, 1000)) {
				touchedOnce = true;
				isPressed = true;
				levelController.presentGameState = meGameControllerBase.GameState.PauseLevel;
			}
		}
	}

	/// <summary>
	/// Called on every paused frame: shows the pause screen and hides this button and the HUD.
	/// </summary>
	public void ActivatePauseHud() {
		levelController.pauseHud.SetActive(true);
		gameObject.SetActive(false);
		for (int i = 0; i < hudElements.Count; i++) {
			hudElements[i].SetActive(false);
		}
	}
}
