/*
 * Draws an on-screen jump button; while it is held, each OnGUI call sets a running jump or an
 * up-and-down jump from the level's game state and builds up acceleration.
 */
using UnityEngine;

public class meJumpButton : MonoBehaviour {
	private meLevelController levelController;
	public meInputController inputController;
	public bool pressedButton;
	private float counter = 0;
	public float jumpAcceleration = 0f;
	public float timeCounter = 0;
	// Use this for initialization
	void Start () {
		levelController = GameObject.Find("LevelController").GetComponent<meLevelController>();
	}

	void OnGUI() {
		if(GUI.RepeatButton (new Rect(0 , Screen.height - 100.0f , 100f  , 100.0f) , "Jump")) {
			pressedButton = true;
		}
		// The flag survives the pointer drifting off the button but clears once the mouse button
		// is released, which resets all counters below.
		pressedButton &= Input.GetMouseButton (0);
		if(pressedButton) {
			counter ++;
			timeCounter += 1.25f;
			if(levelController.presentGameState == meGameControllerBase.GameState.StartLevel) {
				inputController.presentInputState = meInputController.InputState.RunningJump;
			}
			else if(levelController.presentGameState == meGameControllerBase.GameState.BossFight) {
				inputController.presentInputState = meInputController.InputState.UpandDownJump;
			}
			// Adds 5 per call up to a cap: from 0, ten calls reach 50.
			if(jumpAcceleration < 50.0f) {
				jumpAcceleration += 5.0f;
			}
		}
		else {
			jumpAcceleration = 0.0f;
			counter = 0;
			pressedButton = false;
			timeCounter = 0f;
		}
	}
}
