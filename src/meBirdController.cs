/*
 * Moves an enemy bird left while meshObject's renderer is visible. With straightMotion set it
 * moves in a straight line. Otherwise Update starts a coroutine cycle: one nudge up and left, a
 * one-second wait, one nudge down and left, then a two-second wait. The upward and downward flags
 * keep a single cycle running at a time.
 */
using UnityEngine;
using System.Collections;

public class meBirdController : meEnemyController {

	private Transform birdTransform;
	
	public enum BirdType{
		None,
		EvilBird,
		MoralBird,
	}
	
	public BirdType presentBirdType;
	
	public bool straightMotion;
	bool upward = true;
	bool downward;
	
	public float timeInterval;
	public float counter;
	
	public float speed;
	
	// Use this for initialization
	protected override void Start () {
		base.Start();	
	
		birdTransform = transform;
	}
	
	IEnumerator FlyUp(){
		
		// Lerp(0, 100, dt) is 100 * dt, clamped to 100. At dt 0.02 this single step is speed *
		// (-1, 2, 0) * 0.02.
		birdTransform.position += speed * new Vector3(-1f, Mathf.Lerp(0f, 100f, Time.deltaTime), 0f) * Time.deltaTime;
		counter += Time.deltaTime;
		
		
		yield return new WaitForSeconds(1f);
		
		upward = false;
		
		StartCoroutine(FlyDown());
		
	}
	
	IEnumerator FlyDown(){
		
		birdTransform.position += speed * new Vector3(-1f, Mathf.Lerp(0f, -100f, Time.deltaTime), 0f) * Time.deltaTime;
		counter -= Time.deltaTime;
		
		yield return new WaitForSeconds(2f);
		
		upward = true;
		downward = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(meshObject != null && meshObject.transform.GetComponent<Renderer>().isVisible){

			if(straightMotion){
				birdTransform.position += speed * Vector3.left * Time.deltaTime;
			}
			else {
				
				if(upward && !downward){
					downward = true;
					
					StartCoroutine(FlyUp());
				}
			}
		}
	}

	protected override void OnTriggerEnter (Collider obj)
	{
		base.OnTriggerEnter (obj);
	}
}
