/*
 * A snake obstacle that attacks during StartLevel when the player object, found by name, comes
 * within minDistancePlayer. From the Idle state it sets the Attack animator bool and plays the
 * AudioSource it adds to itself. It clears the bool whenever the player is farther away.
 */
using UnityEngine;

public class meSnakeObstacle : meObstacleController {
	
	Transform localTransfom;
	Transform playerTransform;
	
	public AudioClip snakeSFX;
	
	Animator animator;
	AnimatorStateInfo currentStateInfo;
	
	public static int idleState = Animator.StringToHash("Base Layer.Idle");
	public static int attackState = Animator.StringToHash("Base Layer.Attack");
	
	public float minDistancePlayer;
	
	// Use this for initialization
	protected override void Start () {
		
		base.Start();
		
		localTransfom = transform;
		animator = GetComponent<Animator>();
		
		playerTransform = GameObject.Find("krishna").transform;
		
		// The source is added here with volume 0.6 and playOnAwake off, so it sounds only when an
		// attack starts.
		gameObject.AddComponent<AudioSource>();

		GetComponent<AudioSource>().playOnAwake = false;
		GetComponent<AudioSource>().volume = 0.6f;
		GetComponent<AudioSource>().clip = snakeSFX;
	}
	
	protected override void FixedUpdate () {
		
		base.FixedUpdate ();
		
		if(levelController.presentGameState != meGameControllerBase.GameState.StartLevel)	return;
		
		currentStateInfo = animator.GetCurrentAnimatorStateInfo(0);
		
		float distanceToPlayer = (playerTransform.position - localTransfom.position).magnitude;
		
		Vector3 forward = localTransfom.TransformDirection (Vector3.forward); 
		forward.Normalize();
		
		Vector3 toOther = playerTransform.position - localTransfom.position;
		toOther.Normalize();
		
			if(distanceToPlayer < minDistancePlayer){
				// The state is compared by full-path hash on layer 0. The sound restarts on each
				// step that the animator is still in Idle with the player in range.
				if(currentStateInfo.nameHash == idleState){
					animator.SetBool("Attack", true);
					
					if(!mePlayerData.isSFXDisabled){
						GetComponent<AudioSource>().Play();
					}
				}
			}
			else {
				animator.SetBool("Attack", false);
			}
	}
	
	protected override void OnTriggerEnter (Collider obj)
	{
		base.OnTriggerEnter (obj);
	}
}
