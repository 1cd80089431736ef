/*
 * Dhenuka boss controller that slides right at its speed while translation is enabled and runs
 * animation from FixedUpdate. Its Attack only calls the base Attack.
 */
using UnityEngine;

public class meBossDhenuka : meBossBaseController {

Transform dhenukaTransform;
public float speed;

protected override void Start ()
	{
		base.Start();
		dhenukaTransform = transform;
	}
	
protected override void Update ()
	{
		base.Update();
		
		if(isTranslationEnabled)
			{
				dhenukaTransform.position += Vector3.right*speed*Time.deltaTime;
			}		
	}
	
void FixedUpdate()
	{
		animationController.UpdateAnimation();
	}	

public override void Attack(AttackType typeOfAttack)
	{
		
		base.Attack(typeOfAttack);
		
		switch(typeOfAttack)
			{
				case AttackType.Normal:


				break;
				
				case AttackType.Combo:	
				break;
			}
	}
}
