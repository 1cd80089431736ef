/*
 * Kalia boss controller whose only addition is an animation update on each physics step.
 */
using UnityEngine;

public class meBossKalia : meBossBaseController {

protected override void Start ()
	{
		base.Start();
	}
	
protected override void Update ()
	{
		base.Update();
		
	}
	
void FixedUpdate()
	{
		animationController.UpdateAnimation();
	}	
}
