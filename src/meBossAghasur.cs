/*
 * Aghasur boss controller that creates one fireball from the prefab at Start, hides it, and reuses
 * it as the primary throw object for both attack types. Animation runs from FixedUpdate, which
 * also hides the fireball whenever the boss is Idle.
 */
using UnityEngine;

public class meBossAghasur : meBossBaseController {

Transform aghasurTransform;
public GameObject fireBallPrefab;
GameObject fireball;
public GameObject objectEmitter;
public GameObject fireEmitter;	
	
protected override void Awake ()
	{
		base.Awake();
		aghasurTransform = transform;
	}

protected override void Start ()
	{
		base.Start();
		
		fireball = Instantiate(fireBallPrefab);
		fireball.SetActive(false);
		primaryThrowObject = fireball;
	}

protected override void Update ()
	{
		base.Update();
		
		if(isTranslationEnabled)
			{
				aghasurTransform.position += Vector3.right*50*Time.deltaTime;
			}		
	}	
	
void FixedUpdate()
	{
		animationController.UpdateAnimation();
		
		if(presentState == meBossBaseController.CombatState.Idle)
			{
				fireball.SetActive(false);
			}
	}

public override void Attack(AttackType typeOfAttack)
	{
		
		base.Attack(typeOfAttack);
		
		switch(typeOfAttack)
			{
				case AttackType.Normal:
					fireball.SetActive(true);
					fireball.transform.position = fireEmitter.transform.position;
					// The aim point is 100 units above the emitter, so the normalized direction
					// runs from there toward the player while the fireball starts at the emitter.
					Vector3 dir = (playerTransform.position-(fireEmitter.transform.position+new Vector3(0.0f, 100.0f, 0.0f)));
					dir.Normalize();
					fireball.GetComponent<meBakasurFireBall>().direction = dir;

				break;
				
				case AttackType.Combo:
				fireball.transform.position = fireEmitter.transform.position;
				fireball.SetActive(true);
				break;
			}
	}
}
