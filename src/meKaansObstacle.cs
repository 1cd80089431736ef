/*
 * Obstacle with no behavior beyond the base obstacle controller.
 */
using UnityEngine;

public class meKaansObstacle : meObstacleController {

protected override void Start ()
	{
		base.Start();
	}

protected override void OnTriggerEnter(Collider obj)
	{
		base.OnTriggerEnter(obj);
	}
}
