/*
 * Drives the Aghasur boss's animator from the boss controller's combat state after the base
 * UpdateAnimation runs. The first call with a target point puts the boss into Combo, and
 * attackOnce stops that from repeating. The ComboThrow curve value times the calls to Attack, the
 * combo clip's normalized time returns the boss to Idle, and counter holds a hit for waitingTime
 * seconds before Idle.
 */
using UnityEngine;

public class meAghasurAnimationController : meBossAnimationBase {

public Transform aghasurRootTransform;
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
								
							// Attack is called on each frame that the curve stays at or above the
							// threshold, not once per clip.
							if(animator.GetFloat("ComboThrow") >= 0.02f)
								{
									bossBaseController.Attack(meBossBaseController.AttackType.Normal);
								}
							currentAttack = CurrentAttackState.AttackOne;
						break;
			
						case meBossBaseController.CombatState.Combo:
							if(animator.GetFloat("ComboThrow") >= 0.016f)
								{
									bossBaseController.Attack(meBossBaseController.AttackType.Combo);
								}
						break;
					}
			}

		if(currentBaseState.nameHash == meBossAnimationBase.comboState)
			{
				if(!animator.IsInTransition(0))
					{
						if(animator.GetFloat("ComboThrow") > 0.0185f)
							{
								isComboActionCompleted = true;
							}	
					
						// At 80% of the combo clip the boss goes Idle, and the completion flag is
						// cleared for the next combo.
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
									bossBaseController.presentState = meBossBaseController.CombatState.Idle;	
								}
						}					
				
				}
	}
}
