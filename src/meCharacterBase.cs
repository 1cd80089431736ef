/*
 * Declares a character's main state and sub state enums and holds one field of each, hidden from
 * the Inspector; nothing here changes them.
 */
using UnityEngine;

public class meCharacterBase : MonoBehaviour {
	
	[HideInInspector]
	
	public enum CharacterState{
		None,
		OnGround,
		OnCurveSurfaceUpward,
		OnCurveSurfaceDownward,
		Jump,
		UpDownJump,
		Fire,
		OnPlatform,
		Collided,
		Slide,
		Falling
	}
	
	[HideInInspector]
	public CharacterState characterPresentState;
	
	
	[HideInInspector]
	
	public enum CharacterSubState{
		None,
		Collided,
		Slide,
	}
	
	[HideInInspector]
	public CharacterSubState characterPresentSubState;
}
