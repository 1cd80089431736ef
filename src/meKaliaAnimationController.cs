/*
 * Drives the Kalia boss's animator from the combat state and switches to Combo on the first call
 * that has a target point. In AttackOne, a ComboBite curve value at or above 0.02 triggers the
 * Normal attack. During the combo clip, the bite sound and isComboActionCompleted follow the
 * curve, and at 80% of the clip the boss returns to Idle. After a hit, counter holds the state for
 * waitingTime seconds, then marks AttackOne completed and sends the boss to Idle.
 */
using UnityEngine;

public class meKaliaAnimationController : meBossAnimationBase {

float counter;

protected override void Start ()
	{
		base.Start();
	}

public override void UpdateAnimation()
	{
		base.UpdateAnimation();
		
		if(bossBaseController.targetPoint != null && !bossBaseController.attackOnce)
			{
				bossBaseController.presentState = meBossBaseController.CombatState.Combo;
				bossBaseController.attackOnce = true;
			} 
		
		if(bossBaseController != null)
			{
				switch(bossBaseController.presentState)
					{
						case meBossBaseController.CombatState.AttackOne:
							animator.SetBool("AttackOne", true);
								
							if(animator.GetFloat("ComboBite") >= 0.02f)
								{
						 			bossBaseController.Attack(meBossBaseController.AttackType.Normal);
						 		}
						 // currentAttack is recorded on every frame spent in AttackOne.
						 currentAttack = CurrentAttackState.AttackOne; 	
						break;
			
						case meBossBaseController.CombatState.Combo:
							if(animator.GetFloat("ComboBite") >= 0.016f)
								{
						 		}
						break;
					}
			}

		
		
		if(currentBaseState.nameHash == meBossAnimationBase.comboState)
			{
				if(!animator.IsInTransition(0))
					{
						// The bite sound starts when ComboBite is above 0.01 and plays through.
						if(animator.GetFloat("ComboBite") > 0.01f)
							{
								if(!audSource.isPlaying) audSource.Play();
								isComboActionCompleted = true;
							}	
					
						if(currentBaseState.normalizedTime >= 0.8f)
							{
								bossBaseController.presentState = meBossBaseController.CombatState.Idle;
								isComboActionCompleted = false;		
							}	
			
					}	
			}		
		else if(currentBaseState.nameHash == meBossAnimationBase.hitState)
				{
					if(!animator.IsInTransition(0))
						{
							// counter starts over when the hit ends, so every hit waits waitingTime.
							counter+=Time.deltaTime;
							
							if(counter > waitingTime)
								{	
									counter = 0;
									animator.SetBool("Hit", false);
									bossBaseController.isAttackOneCompleted = true;
									bossBaseController.presentState = meBossBaseController.CombatState.Idle;
								}
						}						
				}
	}
}
