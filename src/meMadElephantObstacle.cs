/*
 * Once activateObstacle is set, moves the obstacle on each physics step until the rounded distance
 * to the end point drops below 2.
 */
using UnityEngine;

public class meMadElephantObstacle : meObstacleController {

public Transform obstacleTransform;
public Transform endPoint;
public Transform startPoint;
public bool activateObstacle;
public float speed;
public float timeToActivate;

Transform translateTo;
Vector3 direction;
Vector3 directionToEndPoint;
Vector3 directionToStartPoint;

protected override void Start ()
	{
		base.Start();
		directionToEndPoint = endPoint.position-startPoint.position;
		directionToEndPoint.Normalize();
		// Zeroing x and z after normalizing keeps only the vertical part. For example, (0.6, 0.8,
		// 0) becomes (0, 0.8, 0), so the obstacle moves slower than speed.
		directionToEndPoint.x = 0.0f;
		directionToEndPoint.z = 0.0f;
	}
	
void FixedUpdate()
	{
		if(!activateObstacle)
			{
				return;
			}
		
		timeToActivate -= Time.deltaTime;
		
		if(Mathf.Round((obstacleTransform.position-endPoint.position).magnitude) >= 2.0f)
			{
				obstacleTransform.position += speed*directionToEndPoint*Time.deltaTime;  
			}				
	}

protected override void OnTriggerEnter(Collider obj)
	{
		base.OnTriggerEnter(obj);
	}
}
