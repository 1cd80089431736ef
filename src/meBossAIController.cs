/*
 * Holds AI hooks for a boss that acts on the sibling meBossBaseController's state. A timed
 * coroutine flips the boss between Idle and AttackOne, and a dodge check is driven by the static
 * ProjectileDetectionHandler event. A difficulty switch routes to a routine for each difficulty.
 */
using UnityEngine;
using System.Collections;

public class meBossAIController : MonoBehaviour
{
    public delegate bool ProjectileDetectionDelegate();
    /// <summary>
    /// Static, so the same subscribers are shared by every boss instance; the dodge check calls it
    /// and acts on its bool result.
    /// </summary>
    public static event ProjectileDetectionDelegate ProjectileDetectionHandler;
    private meBossBaseController bossBaseController;
    public float timeCounter;
    // Use this for initialization
    private void Awake()
    {
        bossBaseController = GetComponent<meBossBaseController>();


        
    }



    IEnumerator SwitchBetweenAttackandIdle(float waitTime)
    {
        // This increment runs only once, before the wait, so it adds a single frame's deltaTime.
        // After waitTime, Idle becomes AttackOne and any other state becomes Idle.
        if (timeCounter < waitTime)
        {
            timeCounter += Time.deltaTime;
        }

       


        yield return new WaitForSeconds(waitTime);



        if (bossBaseController.presentState == meBossBaseController.CombatState.Idle)
        {
            bossBaseController.presentState = meBossBaseController.CombatState.AttackOne;
        }
        else {
            bossBaseController.presentState = meBossBaseController.CombatState.Idle;
        }


        timeCounter = 0;

        // Stops every coroutine running on this component, this one included.
        StopAllCoroutines();
    }

    private void DodgeFromProjectile()
    {

        // A dodge needs at least two recorded hits and at least one subscriber; hitCount goes back
        // to zero after a dodge.
        if (bossBaseController.hitCount > 1 && ProjectileDetectionHandler != null)
        {
            if (bossBaseController.hitCount > 1)
            {
                if (ProjectileDetectionHandler())
                {
                    bossBaseController.presentState = meBossBaseController.CombatState.Hit;
                    // Removing the event's whole invocation list from itself leaves it null, so no
                    // further dodge fires until something subscribes again.
                    ProjectileDetectionHandler -= ProjectileDetectionHandler;
                    bossBaseController.hitCount = 0;
                }
            }
        }
    }


   public void BossAIBehaviour(meBossBaseController.BossDifficultyType type, float health)
    {
        switch (type)
        {
            case meBossBaseController.BossDifficultyType.Easy:

                EasyAISystem(health);
                break;

            case meBossBaseController.BossDifficultyType.Medium:
                break;

            case meBossBaseController.BossDifficultyType.Hard:
                break;
        }
    }

    void EasyAISystem(float health)
    {
    }
}
