/*
 * Drives the Kaans boss's animator, including a weapon object and an attack-hold state identified
 * by its hash. Entering AttackOne shows the weapon and plays a sound once, guarded by
 * activateWeapon. Idle clears that guard and resets the animator bools. While the hold state runs,
 * timeCounter accumulates and a second sound plays once. The boss returns to Idle when timeCounter
 * passes waitingTime or the weapon object is no longer active.
 */
using UnityEngine;

public class meKaansAnimationController : meBossAnimationBase {
	
public GameObject weaponObject;
bool activateWeapon;
bool playSFXOnce;

/// <summary>
/// Hashed once so it can be compared with the current state's nameHash.
/// </summary>
static int attackHoldState = Animator.StringToHash("Base Layer.AttackHoldState");

protected override void Start ()
	{
		base.Start();
	}

public override void UpdateAnimation()
	{
		base.UpdateAnimation();
		  
		if(bossBaseController != null)
			{  
				switch(bossBaseController.presentState)
					{
						case meBossBaseController.CombatState.AttackOne:
						
						if(!activateWeapon)
							{
								weaponObject.SetActive(true);
								activateWeapon = true;
								// Clearing playSFXOnce here lets the hold-state sound play again
								// on the next AttackOne.
								playSFXOnce = false;
									// Both sounds follow the player's SFX setting.
									if(!mePlayerData.isSFXDisabled)
									{
								audSource.volume = 1.0f;
								audSource.Play();
							}
							}
						animator.SetBool("AttackOne", true);
						animator.SetBool("BackToIdle", false);
						break;
							
						case meBossBaseController.CombatState.Idle:
						isComboActionCompleted = false;
						activateWeapon = false;
						animator.SetBool("AttackOne", false);
						animator.SetBool("BackToIdle", true);
						break;
						
						case meBossBaseController.CombatState.Die:
						break;
						
						case meBossBaseController.CombatState.Combo:
						animator.SetBool("Combo", true);
						break;
						
						case meBossBaseController.CombatState.Hit:
						animator.SetBool("Hit", true);
						break;
					}
			}
		
		if(currentBaseState.nameHash == meBossAnimationBase.comboState)
			{
				if(!animator.IsInTransition(0))
					{
						isComboActionCompleted = true;
						animator.SetBool("Combo", false);
						bossBaseController.presentState = meBossBaseController.CombatState.Idle;
					}
			}
		else if(currentBaseState.nameHash == attackHoldState)
				{
					timeCounter += Time.deltaTime;
					if(!playSFXOnce)
					{
						if(!mePlayerData.isSFXDisabled)
						{
							GetComponent<AudioSource>().Play();
						}
						playSFXOnce = true;
					}
					if(!animator.IsInTransition(0))
						{
							if(timeCounter > waitingTime|| !weaponObject.activeSelf)
								{
									isComboActionCompleted = true;
									animator.SetBool("AttackHoldState", false);
									bossBaseController.presentState = meBossBaseController.CombatState.Idle;
								}		
						}
				}
		else if(currentBaseState.nameHash == meBossAnimationBase.hitState)
				{
					if(!animator.IsInTransition(0))
						{
							animator.SetBool("Hit", false);
							bossBaseController.presentState = meBossBaseController.CombatState.Idle;
						}	
				}	
	}
}
