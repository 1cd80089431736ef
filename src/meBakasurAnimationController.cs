/*
 * Drives the Bakasur boss's animator from the combat state and tracks whether the boss is above
 * ground. Each call raycasts up to 30 units down from the root transform, and isGrounded is true
 * only when the first hit carries a meGround. The boss enters Combo once, when a target exists,
 * meBossBakasur.TriggerToFire agrees and attackOnce is still clear. The EmitBird and EmitFire
 * curve values time the calls to meBossBakasur.Attack, and the hit and combo states hand the boss
 * back to Idle.
 */
using UnityEngine;

public class meBakasurAnimationController : meBossAnimationBase {

public Transform bakasurRootTransform;
meBossBakasur bakasurController;
public bool isGrounded;

protected override void Start ()
	{
		base.Start();
		bakasurController = GetComponent<meBossBakasur>();
	}

public override void UpdateAnimation()
	{
		base.UpdateAnimation();
		
		RaycastHit hit;
		
		if (Physics.Raycast (bakasurRootTransform.position, -Vector3.up, out hit, 30.0f))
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
		
		
		if(bossBaseController.targetPoint != null && bakasurController.TriggerToFire() && !bossBaseController.attackOnce)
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
							// The narrow 0.02 to 0.0201 band limits the Normal attack to the
							// frames where the EmitBird curve sits inside it.
							if(animator.GetFloat("EmitBird") >= 0.02f && animator.GetFloat("EmitBird") <= 0.0201f)
								{
						 			bakasurController.Attack(meBossBaseController.AttackType.Normal);
						 		}
						break;
			
						case meBossBaseController.CombatState.Combo:
							animator.SetBool("Combo", true);
							if(animator.GetFloat("EmitFire") >= 0.001f)
								{
									audSource.Play();
						 			bakasurController.Attack(meBossBaseController.AttackType.Combo);
						 		}
						break;
					}
			}
		
		if(currentBaseState.nameHash == meBossAnimationBase.hitState)
			{
				if(!animator.IsInTransition(0) && currentBaseState.length > 1.0f)
					{  
				  		animator.SetBool("Hit", false);
				  		bossBaseController.presentState = meBossBaseController.CombatState.Idle;
				  	}      
			  }
		else if(currentBaseState.nameHash == meBossAnimationBase.comboState)
				{
					if(!animator.IsInTransition(0))
						{
							animator.SetBool("Combo", false);
							bossBaseController.presentState = meBossBaseController.CombatState.Idle;
						}
				}
	}
}
