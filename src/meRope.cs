/*
 * Starts the rope's swing animation on request, but only from the base layer's idle state.
 */
using UnityEngine;

public class meRope : MonoBehaviour {

	public Transform attachPoint;
	Animator animator;
	AnimatorStateInfo currentStateInfo;
	static int idleState = Animator.StringToHash("Base Layer.Idle");
	
	// Use this for initialization
	void Start () {
		animator = transform.GetComponent<Animator>();
		currentStateInfo = animator.GetCurrentAnimatorStateInfo(0);
	}

	public void Swing() {
		// Read again on each call, since the state captured in Start is out of date.
		currentStateInfo = animator.GetCurrentAnimatorStateInfo(0);
		if(currentStateInfo.nameHash == idleState) {
			animator.SetBool("Swing", true);
		}
	}
}
