/*
 * A projectile that moves each frame along the base weapon's direction at its speed, scaled by
 * frame time so the motion does not depend on frame rate.
 */
using UnityEngine;

public class meBakasurFireBall : meBossWeaponBase {

Transform objTransform;

protected override void Start()
	{
		base.Start();	
		objTransform = transform;
	}

protected override void Update()
	{
		base.Update();
		objTransform.position += direction*speed*Time.deltaTime;
	}
		
protected override void OnTriggerEnter(Collider collider)
	{
		base.OnTriggerEnter(collider);
	}
}
