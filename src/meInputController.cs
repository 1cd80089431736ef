/*
 * Holds one input state value, which meJumpButton sets while jump is held.
 */
using UnityEngine;

public class meInputController : MonoBehaviour {
	public enum InputState {
		None,
		RunningJump,
		UpandDownJump,
		Fire
	}
	public InputState presentInputState = InputState.None;
}
