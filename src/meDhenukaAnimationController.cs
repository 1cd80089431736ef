/*
 * Drives the Dhenuka boss's animator from the combat state and tracks whether a meGround lies
 * within 15 units below the root. Each combat state sets its matching animator bool, and in Combo
 * a sound replays on a timer. Leaving a hit sends the boss back into Combo rather than Idle. Time
 * spent in the AttackOne state counts toward waitingTime, after which isAttackOneCompleted is set
 * on the boss controller.
 */
using UnityEngine;

public class meDhenukaAnimationController : meBossAnimationBase {

public Transform dhenukaRootTransform;
public bool isGrounded;
float counter;
float soundCounter;
public float timeToWaitForSFXREset;

protected override void Start ()
	{
		base.Start();
	}

public override void UpdateAnimation()
	{
		
		base.UpdateAnimation();
	
		RaycastHit hit;
		
		if (Physics.Raycast (dhenukaRootTransform.position, -Vector3.up, out hit, 15.0f))
			{
	            if(hit.collider.gameObject.GetComponent<meGround>() != null)
					{
						isGrounded = true;
					}	
				else
					{
						isGrounded = false;
					}
		 	}
		else
			{
				isGrounded = false;
			}
		
		
		if(bossBaseController != null)
			{
				switch(bossBaseController.presentState)
					{
						case meBossBaseController.CombatState.AttackOne:
			
						animator.SetBool("AttackOne", true);
			
						break;
			
						case meBossBaseController.CombatState.Combo:
						soundCounter+=Time.deltaTime;
						if(soundCounter > timeToWaitForSFXREset)
							{
								soundCounter = 0.0f;
								// After the first play the interval becomes 5 seconds, whatever
								// the inspector value was. For example, with an initial value of
								// 1, the sound plays after 1 second of Combo and then every 5
								// seconds.
								timeToWaitForSFXREset = 5.0f;
								audSource.Play();
							}

						animator.SetBool("Combo", true);
						break;
			
						case meBossBaseController.CombatState.Hit:
						animator.SetBool("Hit", true);
			
						break;
			
						case meBossBaseController.CombatState.Idle:
						
						break;
						case meBossBaseController.CombatState.Die:
						animator.SetBool("Die", true);
						
						break;	
													
					}
			}
			
		if(currentBaseState.nameHash == meBossAnimationBase.hitState)
			{
				if(!animator.IsInTransition(0))
					{
						animator.SetBool("Hit", false);
						bossBaseController.presentState = meBossBaseController.CombatState.Combo;		
					}			
			}
		else if(currentBaseState.nameHash == meBossAnimationBase.attackOneState  && !animator.IsInTransition(0))
				{
					// counter starts over once AttackOne completes, so every AttackOne waits
					// waitingTime.
					counter+=Time.deltaTime;
					if(counter > waitingTime)
						{
							counter = 0;
							bossBaseController.isAttackOneCompleted = true;
						}
				}	
		
	}
}
