using UnityEngine;

public class meMovableBlock : MonoBehaviour {
	public Transform targetPoint;
	Transform objTransform;
	public Transform playerTransform;
	float timeTakenToDestination;
	public float speed;
	Vector3 direction;
	// Use this for initialization
	void Start () {
		// Travel time in seconds. For example, 20 units at speed 5 gives 4 s.
		timeTakenToDestination = (transform.position-targetPoint.position).magnitude/speed;
		Debug.Log(timeTakenToDestination);
		objTransform = transform;
		direction = targetPoint.position - transform.position;
		direction.Normalize();
	}
	
	// Update is called once per frame
	void Update () {
		// Movement starts once the player's distance to the target divided by 50 is below the
		// travel time, e.g. within 200 units for 4 s.
		if(((playerTransform.position-targetPoint.position).magnitude/50)<timeTakenToDestination)
		objTransform.position += direction * speed * Time.deltaTime;
		// A step past the target puts the block back on it, so it stops there.
		if(Vector3.Dot(targetPoint.position - objTransform.position, direction) < 0)
		objTransform.position = targetPoint.position;
	}
}
