/*
 * Obstacle with no behavior beyond the base obstacle controller.
 */
using UnityEngine;

public class meKaliaObstacleController : meObstacleController {

protected override void Start ()
	{
		base.Start();
	}

protected override void OnTriggerEnter(Collider obj)
	{
		base.OnTriggerEnter(obj);
	}
}
