/*
 * Plays the menu character's reaction to a tap. Update tests the touch or mouse ray against the
 * character's collider and latches isPlayerTouched. It then sets animator bools from the current
 * base-layer state: from Idle or Wave it moves toward ActiveState. Reaching ActiveState clears the
 * latch so a later tap can trigger it again.
 */
using UnityEngine;

public class meMenuAnimatedPlayer : MonoBehaviour {
    
    /// <summary>
    /// The hashes use the full "Base Layer.&lt;state&gt;" path so they can be compared with the
    /// nameHash of the current state.
    /// </summary>
    static int activeState = Animator.StringToHash("Base Layer.ActiveState");
    static int idleState = Animator.StringToHash("Base Layer.Idle");
    static int waveState = Animator.StringToHash("Base Layer.Wave");
    private Animator animator;
    private AnimatorStateInfo currentBaseState;
    public GameObject fluteObject;
    public Camera playerCamera;
    public bool isPlayerTouched;
	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
        isPlayerTouched = false;
	}

    void ActivateWaveState()
    {
        if (isPlayerTouched)
        {
            animator.SetBool("ActiveState", true);   
        }
    }

    
    // Update is called once per frame
    void Update()
    {
        currentBaseState = animator.GetCurrentAnimatorStateInfo(0);
        {
            // Exactly one finger, or the left mouse button held.
            if (Input.touchCount == 1 || Input.GetMouseButton(0))
            {
                // When only the mouse is down, the mouse position is used.
                Ray ray = playerCamera.ScreenPointToRay(Input.touchCount > 0 ? Input.touches[0].position : (Vector2)Input.mousePosition);
                RaycastHit hit;

                if (GetComponent<Collider>().Raycast(ray, out hit, 1000) && !isPlayerTouched)
                {
                    isPlayerTouched = true;
                }
            }

            // Bools are only changed outside a transition, so one tap does not restart a change it
            // has already begun.
            if (currentBaseState.nameHash == idleState)
            {
                // The flute is shown whenever Idle is current.
                fluteObject.SetActive(true);
                animator.SetBool("ActiveState", false);
                if (isPlayerTouched && !animator.IsInTransition(0))
                {
                    animator.SetBool("Idle", false);
                    ActivateWaveState();
                }
            }
            else if (currentBaseState.nameHash == waveState)
            {
                if (isPlayerTouched && !animator.IsInTransition(0))
                {

                    animator.SetBool("Wave", false);
                    ActivateWaveState();
                }

            }
            else if (currentBaseState.nameHash == activeState)
            {
                isPlayerTouched = false;
                if (!animator.IsInTransition(0))
                {
                    if(animator.GetAnimatorTransitionInfo(0).nameHash == idleState)
                    {
                        animator.SetBool("ActiveState", false);
                    }
                }
            }
        }
    }
}
