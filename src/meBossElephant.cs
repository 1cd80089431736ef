/*
 * Elephant boss controller set to Easy at Start. Each frame it hands its difficulty and health to
 * the AI controller, and it runs animation from FixedUpdate.
 */
using UnityEngine;

public class meBossElephant : meBossBaseController {

protected override void Awake()
	{
		base.Awake();
	}

protected override void Start ()
	{
		base.Start();
		presentBossType = meBossBaseController.BossDifficultyType.Easy;
	}
	
protected override void Update ()
	{
		base.Update();
		
		bossAIController.BossAIBehaviour(presentBossType, health);	
	}
	
void FixedUpdate()
	{
		animationController.UpdateAnimation();
	}
	
protected override void OnTriggerEnter(Collider collider)
	{
		base.OnTriggerEnter(collider);
	}	
}
