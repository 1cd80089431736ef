/*
 * Base animation controller for characters: it requires an Animator, names every character
 * animation state, and holds an animator and three layers of state info for derived controllers;
 * Start and Update are empty virtual hooks to override.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class meBaseCharacterAnimationController : MonoBehaviour {

	public enum CharacterAnimationStates {
		None,
		Idle,
		Run,
		Jump,
		Falling,
		UpandDownJump,
		Swing,
		Shoot,
		Collide,
		Tired,
		JumpShoot,
		Slide,
		StopSlide,
		SlopeSlide,
		StopSlopeSlide,
		Crouch,
		StopCrouch,
		Somersault,
		WinningState
	}

	public CharacterAnimationStates presentState = CharacterAnimationStates.None;

	public float animSpeed = 0.0f;
	protected Animator animator;
	protected AnimatorStateInfo currentBaseState;
	protected AnimatorStateInfo layer2BaseState;
	protected AnimatorStateInfo layer3BaseState;
	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
	}
}
