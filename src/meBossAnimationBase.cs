/*
 * Drives a boss Animator from the CombatState held in the sibling meBossBaseController.
 * UpdateAnimation reads presentState and sets the matching Animator bools, and RevertToAttackState
 * is a coroutine that other code starts to change that state after a delay. Start also adds the
 * boss's own AudioSource. Until Start runs, UpdateAnimation's switch is skipped because
 * bossBaseController is still null.
 */
using System.Collections;
using UnityEngine;

public class meBossAnimationBase : MonoBehaviour {

    protected enum CurrentAttackState
    {
        None,
        AttackOne,
        Combo
    }

    /// <summary>
    /// Full-path hashes of the Base Layer states, computed once and shared by every instance.
    /// </summary>
    protected static int idleState = Animator.StringToHash("Base Layer.Idle");
    protected static int attackOneState = Animator.StringToHash("Base Layer.AttackOne");
    protected static int comboState = Animator.StringToHash("Base Layer.Combo");
    protected static int hitState = Animator.StringToHash("Base Layer.Hit");
    protected static int dieState = Animator.StringToHash("Base Layer.Die");

    public AudioClip bossAudioClip;
    protected AudioSource audSource;

    protected CurrentAttackState currentAttack;

    public float waitingTime;
    public float timeCounter;

    protected Animator animator;
    public AnimatorStateInfo currentBaseState;
    protected meBossBaseController bossBaseController;

    public bool isComboActionCompleted;
    protected virtual void Start()
    {
        animator = GetComponent<Animator>();
        bossBaseController = GetComponent<meBossBaseController>();

        audSource = gameObject.AddComponent<AudioSource>();
        audSource.playOnAwake = false;
        audSource.clip = bossAudioClip;
        audSource.volume = 0.5f;


        // Read only once, at Start; changing the setting later has no effect on this source.
        if (mePlayerData.isSFXDisabled)
        {
            audSource.mute = true;
        }
    }

    public IEnumerator RevertToAttackState(float waitTime, meBossBaseController.CombatState changedState)
    {
        yield return new WaitForSeconds(waitTime);

        // After the wait, this overwrites whatever state the boss reached in the meantime.
        bossBaseController.presentState = changedState;
    }

    public virtual void UpdateAnimation()
    {
        if(animator != null)
        {
            currentBaseState = animator.GetCurrentAnimatorStateInfo(0);
        }

        if (bossBaseController != null)
        {
            // Only Idle clears bools here (AttackOne and Combo), and Die also clears them before
            // setting Die. Hit is set but never cleared in this method, and None leaves the
            // animator untouched.
            switch (bossBaseController.presentState)
            {
                case meBossBaseController.CombatState.AttackOne:
                    animator.SetBool("AttackOne", true);
                    currentAttack = CurrentAttackState.AttackOne;

                    break;

                case meBossBaseController.CombatState.Combo:
                    animator.SetBool("Combo", true);
                    break;

                case meBossBaseController.CombatState.Idle:
                    animator.SetBool("AttackOne", false);
                    animator.SetBool("Combo", false);

                    break;


                case meBossBaseController.CombatState.Die:
                    animator.SetBool("Combo", false);
                    animator.SetBool("AttackOne", false);
                    animator.SetBool("Die", true);
                    break;


                case meBossBaseController.CombatState.Hit:
                    animator.SetBool("Hit", true);
                    break;
            }
        }
    }

   
}
