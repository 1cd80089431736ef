/*
 * Drives the elephant boss's animator from the combat state and plays an impact particle effect
 * near the end of its combo. The first call puts the boss into Combo and plays a sound, and
 * attackOnce stops that from repeating. In the combo state, once the ComboCompleted curve value
 * exceeds 0.02, the effect is placed 50 units toward negative z and played. At 80% of the clip the
 * effect is hidden and the boss goes Idle.
 */
using UnityEngine;

public class meElephantAnimationControl : meBossAnimationBase {

public GameObject vfxPrefab;
GameObject vfxObject;
Transform localTransform;

protected override void Start ()
	{
		base.Start();
		localTransform = transform;
		vfxObject = Instantiate(vfxPrefab);
		vfxObject.transform.position = transform.position;
		vfxObject.SetActive(false);
	}

public override void UpdateAnimation()
	{
		base.UpdateAnimation();
		
		if(!bossBaseController.attackOnce)
			{
				bossBaseController.presentState = meBossBaseController.CombatState.Combo;
				bossBaseController.attackOnce = true;
				audSource.Play();
			}
		
		if(bossBaseController != null)
			{
				switch(bossBaseController.presentState)
					{
						case meBossBaseController.CombatState.AttackOne:
						animator.SetBool("AttackOne", true);
						break;
					
						case meBossBaseController.CombatState.Combo:
						animator.SetBool("Combo", true);
						break;
						
						case meBossBaseController.CombatState.Idle:
						// Idle clears the flag so that the next combo can set it again.
						isComboActionCompleted = false;
						break;
					}
			}
			
		// timeCounter holds the current state's clip length, not elapsed time.
		timeCounter = currentBaseState.length;
		
		if(currentBaseState.nameHash == meBossAnimationBase.hitState)
			{
				if(!animator.IsInTransition(0))
					{
						animator.SetBool("Hit", false);
						bossBaseController.presentState = meBossBaseController.CombatState.Idle;
					}
			}
		else if(currentBaseState.nameHash == meBossAnimationBase.comboState)
				{
					if(!animator.IsInTransition(0))
						{
							if(animator.GetFloat("ComboCompleted") > 0.02f)
								{
									vfxObject.transform.position = localTransform.position+new Vector3(0.0f, 0.0f, -50.0f);
									vfxObject.SetActive(true);
									vfxObject.GetComponent<ParticleSystem>().Play();
									isComboActionCompleted = true;
								}
							if(currentBaseState.normalizedTime >= 0.8f)
								{
									vfxObject.SetActive(false);
									bossBaseController.presentState = meBossBaseController.CombatState.Idle;
								}
						}
				}
	}
}
