/*
 * Makes the menu peacock dance when tapped. A touch or mouse ray on its collider sets
 * isPeacockTouched, and Idle then switches the animator toward Dance. Once Dance is current, the
 * bools are set back for Idle and the latch is cleared for the next tap.
 */
using UnityEngine;

public class meMenuPeacockAnimController : MonoBehaviour {

	static int idleState = Animator.StringToHash("Base Layer.Idle");
    static int danceState = Animator.StringToHash("Base Layer.Dance");
    private Animator animator;
    private AnimatorStateInfo currentBaseState;
    public bool isPeacockTouched;
	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
        isPeacockTouched = false;
	}
    void ActivateWaveState()
    {
        if (isPeacockTouched)
        {
            animator.SetBool("Dance", true);
        }
    }

    /// <summary>
    /// Input is polled here in FixedUpdate, so it is read on physics steps rather than every frame.
    /// </summary>
    void FixedUpdate ()
    {
        currentBaseState = animator.GetCurrentAnimatorStateInfo(0);
        {
            if (Input.touchCount == 1 || Input.GetMouseButton(0))
            {
                // A mouse-only press aims with the mouse position.
                Ray ray = Camera.main.ScreenPointToRay(Input.touchCount > 0 ? Input.touches[0].position : (Vector2)Input.mousePosition);
                RaycastHit hit;

                if (GetComponent<Collider>().Raycast(ray, out hit, 1000) && !isPeacockTouched)
                {
                    isPeacockTouched = true;
                }
            }

            if (currentBaseState.nameHash == idleState)
            {
                // Changes wait until no transition is running, so a tap during a blend takes
                // effect after it.
                if (isPeacockTouched && !animator.IsInTransition(0))
                {
                    animator.SetBool("Idle", false);
                    ActivateWaveState();
                }
            }
            else if (currentBaseState.nameHash == danceState)
            {
                isPeacockTouched = false;
                animator.SetBool("Idle", true);
                animator.SetBool("Dance", false);
            }
        }
	}
}
