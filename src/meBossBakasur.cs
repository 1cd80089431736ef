/*
 * Bakasur boss controller that bobs up and down while alive and fires one reused fireball at the
 * target point in Combo attacks. Update returns early while the level is paused, so health updates
 * and bobbing stop too. Animation runs from FixedUpdate.
 */
using UnityEngine;

public class meBossBakasur : meBossBaseController {

public GameObject fireBallPrefab;
GameObject fireball;	
public GameObject fireEmitter;

Transform bakasurTransform;
public float floatingoffset;
public float floatingSpeed;

public enum ThrowType {None, Bird, Fire};
[HideInInspector]
public ThrowType presentThrow;
public float forceToThrow;

protected override void Start ()
	{
		base.Start();
		presentBossType = BossDifficultyType.Easy;
		bakasurTransform = transform;
		fireball = Instantiate(fireBallPrefab);
		fireball.SetActive(false);
		primaryThrowObject = fireball;
	}

protected override void Update ()
	{
		if(levelController.presentGameState == meGameControllerBase.GameState.PauseLevel)
			{
				return;
			}
		
		base.Update();
		
		HealthUpdate();

		if(health > 0)
			{
				bakasurTransform.position += new Vector3(0.0f, Mathf.Sin(Time.time*floatingSpeed)*floatingoffset, 0.0f);
			}
	}	
	
void FixedUpdate()
	{
		animationController.UpdateAnimation();
	}

public override bool TriggerToFire()
	{
		return base.TriggerToFire();
	}

public override void Attack(AttackType type)
	{
		base.Attack(type);
		
		switch(type)
			{
				case AttackType.Normal:
				// Normal attacks add nothing here beyond the base Attack.
				break;
				
				case AttackType.Combo:	
				fireball.SetActive(true);
				fireball.transform.position = fireEmitter.transform.position;
				Vector3 dir = targetPoint.position-fireEmitter.transform.position;
				// Speed is the boss-to-target distance divided by playerTimeToTarget; for example,
				// 300 units over 2 seconds gives 150 units per second.
				float speedToReachTarget = ((targetPoint.position-bossTransform.position).magnitude)/playerTimeToTarget;
				fireball.GetComponent<meBossWeaponBase>().speed = speedToReachTarget;
				dir.Normalize();
				fireball.GetComponent<meBossWeaponBase>().direction = dir;
				
				break;
			}	
	}
}
