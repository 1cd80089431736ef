/*
 * Drives the player character each frame. Update maps arrow keys to an input state on the shared
 * touch tracker, and CheckPlayerInput turns that state into player controller states.
 * PlayerMovement then acts on those states (jump, fall, slide, collide) before advancing the
 * transform by speed and gravity, with Move raycasting for ground and clearing the input state
 * every frame it runs. Once a viewport Stop trigger sets bossFightTrigger, BossFightPlayerUpdate
 * replaces PlayerMovement during the boss fight and moves the camera but not the player. Collision
 * callbacks keep touchingSurface and surfaceContactPoint current.
 */
using UnityEngine;
using System.Collections;

public class mePlayerMovement : MonoBehaviour
{
	private mePlayerController playerController;
	private mePlayerAnimationControl animationController;
	private mePlayerVFXController vfxController;
	private meTouchTracker inputController;
	private meLevelController levelController;
	private meCameraController cameraController;
	private meProjectile projectile;
	private Transform playerTransform;
	
	[HideInInspector]
	public Vector3 playerVelocity;
	[HideInInspector]
	public Vector3 surfaceContactPoint;
	
	public float totalSlidingTime = 1.0f;

	private Ray rayVertical;
	private Ray rayHorizontal;
	private RaycastHit hitVertical;
	private RaycastHit hitHorizontal;
	private RaycastHit hitDiagonal;
	private Vector3 centre;
	private float size;

	public LayerMask collisionMask;
	public meTouchTracker.InputState presentInputState;
	public meSurface.TypeofSurface presentTouchSurface;
	private float rayCastTouchYPos;
	private bool changeViewPort;
	public bool bossFightTrigger;
	public bool isCurveSurfaceUpward;
	public bool isCurveSurfaceDownward;
	public bool slidingOnSlope;
	public bool isGrounded;
	public bool isPlayerSliding;
	public bool touchingSurface;
	public bool isJumpTriggered;
	public float playerSpeed;
	public float playerJumpElevation;
	public float distToGround;
	public float gravity;	
	/// <summary>
	/// Per-frame displacement: x is reset from playerSpeed every frame, while y carries the jump
	/// lift and accumulated gravity from frame to frame.
	/// </summary>
	private Vector3 amountToMove;
	public bool platformExit;

	//called at level start.initialize required variables here.
	void Start () 
	{
		animationController = GetComponent<mePlayerAnimationControl>();
		vfxController = GetComponent<mePlayerVFXController>();
		playerController = GetComponent<mePlayerController>();
		levelController = GameObject.Find("LevelController").GetComponent<meLevelController>() ;
		inputController = GameObject.Find("TouchTracker").GetComponent<meTouchTracker>();
		cameraController = GameObject.Find("MainCamera").GetComponent<meCameraController>() ;
		projectile =GameObject.Find("Projectile").GetComponent<meProjectile>();
		playerTransform = transform;
		playerVelocity = new Vector3 (playerSpeed, 0, 0);
		// Half the height of the collider's bounding box.
		distToGround = GetComponent<Collider>().bounds.extents.y;
	}
	void FixedUpdate ()
	{
	}
	void Update ()
    {
		// The else-if chain takes one key per frame, Up before Left before Down. Jump is refused
		// while sliding or airborne and Slide while airborne; Fire is always accepted.
		if(Input.GetKeyDown(KeyCode.UpArrow))
		{
			if((isGrounded) && (playerController.playerSubState!= meCharacterBase.CharacterSubState.Slide))
            {
				inputController.presentInputState=meTouchTracker.InputState.Jump;
			}
		}
        else if(Input.GetKeyDown(KeyCode.LeftArrow))
        {
			inputController.presentInputState=meTouchTracker.InputState.Fire;
		}
        else if(Input.GetKeyDown(KeyCode.DownArrow))
        {	
			if(isGrounded)
            {
				inputController.presentInputState=meTouchTracker.InputState.Slide;
			}
        }
		// Input is turned into states in every game state, but the player moves only in StartLevel
		// and BossFight; other states leave it still.
		CheckPlayerInput();
		switch(levelController.presentGameState)
        {
			case meGameControllerBase.GameState.StartLevel :
				PlayerMovement();
				break;
			case meGameControllerBase.GameState.BossFight :
				// bossFightTrigger is set by a viewport Stop trigger in OnTriggerEnter.
				if(bossFightTrigger ==false)
				{
					PlayerMovement();
				}
				else
				{
					BossFightPlayerUpdate();
				}
            break;
		}
	}
	
	//sliding action in coroutine
	IEnumerator SlideDown (float time)
    {
		vfxController.PlayDustVFX((int)mePlayerVFXController.TypeOfParticle.Dust);
		animationController.presentState = meBaseCharacterAnimationController.CharacterAnimationStates.Slide;
		isPlayerSliding = true;
		yield return new WaitForSeconds (time);
		vfxController.StopVFX((int)mePlayerVFXController.TypeOfParticle.Dust);
		animationController.presentState = meBaseCharacterAnimationController.CharacterAnimationStates.StopSlide;
		playerController.playerSubState = meCharacterBase.CharacterSubState.None;
		isPlayerSliding = false;
		// PlayerMovement calls Slide every frame while the sub state is still Slide, so several of
		// these coroutines run at once. The first to finish resets the sub state, and
		// StopAllCoroutines ends the others along with any running crouch.
		StopAllCoroutines();
	}
	//stated the coroutine from here.
	void Slide (float time)
	{
		StartCoroutine(SlideDown(time));
	}
	//jumping action
	void Jump()
	{if (isGrounded)
        {
			// isJumpTriggered blocks a second jump until Fall clears it; while it is set and the
			// player is still grounded, PlayerMovement keeps y at the jump lift instead of zeroing
			// it.
			if(isJumpTriggered ==false)
            {
			   animationController.presentState = meBaseCharacterAnimationController.CharacterAnimationStates.Jump;
				amountToMove.y = 0;
				// The lift is a per-frame displacement that Move adds straight to the position,
				// not scaled by deltaTime; gravity then lowers it each airborne frame.
				amountToMove.y = playerJumpElevation;
				isJumpTriggered = true; 
				// Resetting the state keeps PlayerMovement from calling Jump again next frame.
				playerController.playerState = meCharacterBase.CharacterState.None;
            }
        }
	}

	public void Fall()
    {
		// Clearing the flag lets the next grounded frame zero vertical motion.
		isJumpTriggered=false;	
		animationController.presentState = meBaseCharacterAnimationController.CharacterAnimationStates.Falling;
	}
	
	public bool isPlayerFalling()
	{
		// Airborne and moving down; a rising jump does not count as falling.
		if (!isGrounded && amountToMove.y <0)
		{
			return true;
		}
		else 
		{
			return false;
		}
	}
	private IEnumerator StartCrouch()
    {
		animationController.presentState=meBaseCharacterAnimationController.CharacterAnimationStates.Crouch;
		playerController.playerSubState = meCharacterBase.CharacterSubState.None;
		// The crouch animation is held for a quarter second before StopCrouch.
		yield return new WaitForSeconds(0.25f);
		animationController.presentState = meBaseCharacterAnimationController.CharacterAnimationStates.StopCrouch;
	}
	//Start crouching
	public void Crouch()
    {
		StartCoroutine(StartCrouch());
		return;
	}
	
	//Start Firring
	private void Fire()
    {
		// Sets only the shoot animation; projectile.Fire is called from FireProjectile, not here.
		animationController.presentState =meBaseCharacterAnimationController.CharacterAnimationStates.Shoot;
	}
	//firing action in this method.
	public void FireProjectile()
	{
		projectile.Fire();	
	}
	//checking player input and sub sequently invoking related function acc to the input
		public void CheckPlayerInput()
    {
		// Jump and Slide are consumed only when grounded and not on a curve platform, otherwise
		// they are left for PlayerMovement to clear. UpandDownJump and Fire are always consumed.
		presentInputState = inputController.presentInputState;
		switch(inputController.presentInputState)
        {
			case meTouchTracker.InputState.Jump :
				if((isGrounded ==true)&&(presentTouchSurface!= meSurface.TypeofSurface.CurvePlatformUp)
													&&(presentTouchSurface!=meSurface.TypeofSurface.CurvePlatformDown))
					{
					playerController.playerState=meCharacterBase.CharacterState.Jump;
					inputController.presentInputState = meTouchTracker.InputState.None;		
				}
			break;
			case meTouchTracker.InputState.UpandDownJump :
				animationController.presentState = meBaseCharacterAnimationController.CharacterAnimationStates.UpandDownJump;
				inputController.presentInputState =meTouchTracker.InputState.None;
				playerController.playerState=meCharacterBase.CharacterState.UpDownJump;
			break;
			case meTouchTracker.InputState.Slide :
				if(isGrounded ==true && (presentTouchSurface!= meSurface.TypeofSurface.CurvePlatformUp)
					                   &&(presentTouchSurface!=meSurface.TypeofSurface.CurvePlatformDown))
				{
					Debug.Log("froim here slide");
					// A slide is stored as OnGround with sub state Slide, the pair PlayerMovement
					// checks before starting SlideDown.
					playerController.playerState=meCharacterBase.CharacterState.OnGround;
					playerController.playerSubState =  meCharacterBase.CharacterSubState.Slide;
					inputController.presentInputState = meTouchTracker.InputState.None;		
				}
			break;
			//Fire function starts the firing stuff
			case meTouchTracker.InputState.Fire :
				playerController.playerState = meCharacterBase.CharacterState.Fire;
				Fire();
				inputController.presentInputState =meTouchTracker.InputState.None;
			break;
		}
	}
	//movement in on x axis,uses raycast
	public void Move(Vector3 moveAmount)
	{
		float deltay = moveAmount.y;
		float deltax = moveAmount.x;
		// Grounding is worked out afresh on every move and stays false unless a ray hits a
		// meSurface.
		isGrounded= false;
		
		rayVertical = new Ray(playerTransform.position , Vector3.down);
		// The horizontal ray starts 5 units above the player and reaches 10 units along +x, so a
		// surface just ahead also counts as ground.
		rayHorizontal = new Ray(playerTransform.position+new Vector3(0,5,0),Vector3.right);

		//checking for if the player is on any surface or not..
		if(Physics.Raycast(rayVertical,out hitVertical , 3f))
        {
            
			if(hitVertical.collider.gameObject.GetComponent<meSurface>() !=null)
            {
				Debug.DrawLine(rayVertical.origin,hitVertical.point,Color.black);
				presentTouchSurface = hitVertical.collider.gameObject.GetComponent<meSurface>().presentSurface;
                
				isGrounded = true ;
            }
		}
        else if(Physics.Raycast(rayHorizontal,out hitHorizontal , 10f))
        {
			if(hitHorizontal.collider.gameObject.GetComponent<meSurface>() !=null)
            {
				Debug.DrawLine(rayHorizontal.origin,hitHorizontal.point,Color.blue);
				presentTouchSurface = hitHorizontal.collider.gameObject.GetComponent<meSurface>().presentSurface;
				isGrounded = true ;
			}
		}else
		{
			// With neither ray hitting, the collider is made solid.
			GetComponent<Collider>().isTrigger =false;
		}
		// A new local vector with z forced to 0; the amountToMove field is not changed here. E.g.
		// moveAmount (0.12, -0.3, 2) moves the player by (0.12, -0.3, 0).
		Vector3 amountToMove = new Vector3 (deltax,deltay,0f) ;
		playerTransform.position += amountToMove;
	}
	//set the player movement,takes into account the surface sections.
	public void  PlayerMovement()
	{
		
		//checking curretn character state in switch case
		switch(playerController.playerState)
		{
			case meCharacterBase.CharacterState.Jump :
				if(isPlayerSliding ==false)
				{
					Jump();
				}
			break;
			case meCharacterBase.CharacterState.Falling :
				Fall();
			break;
			case meCharacterBase.CharacterState.OnGround :
				if(playerController.playerSubState == meCharacterBase.CharacterSubState.Collided)
				{
					playerController.CollideImpact();
				}
				if(playerController.playerSubState == meCharacterBase.CharacterSubState.Slide)
				{
					Debug.Log("in slide");
					Slide(totalSlidingTime);
				}
			break;
			case meCharacterBase.CharacterState.OnCurveSurfaceUpward :
			break;
			case meCharacterBase.CharacterState.OnCurveSurfaceDownward :
			break;
		}
		
		// Falling is set only off curve platforms and not while sliding; Fall then runs on the
		// next frame through the switch above.
		if(presentTouchSurface!= meSurface.TypeofSurface.CurvePlatformUp && presentTouchSurface!=meSurface.TypeofSurface.CurvePlatformDown &&
			playerController.playerSubState!= meCharacterBase.CharacterSubState.Slide&& isPlayerFalling())
		{
			Debug.Log("inside fall");
			playerController.playerState  =meCharacterBase.CharacterState.Falling;
		}
		//if the player is not in the boss fight.
		if (!bossFightTrigger)
        {
			 // The horizontal step is recomputed each frame, e.g. playerSpeed 6 at deltaTime 0.02
			 // gives 0.12 units.
			 amountToMove.x = playerSpeed * Time.deltaTime;		

		    //behaviour to check whether the player is in the air..
		    if (!isGrounded)
            {
			    // Gravity accumulates into y: with gravity 10 and deltaTime 0.02 each airborne
			    // frame subtracts 0.2, so a jump lift of 1 reaches 0 after 5 frames and is falling
			    // on the sixth.
			    amountToMove.y -= gravity * Time.deltaTime;
		    }
            else if (isGrounded && !isJumpTriggered)
            {
			    // Grounded and not jumping, vertical motion stops.
			    amountToMove.y = 0f;
		    }
			Move(amountToMove);
		}
		
		//setting up the layer's collider to trigger
		if (isGrounded)
        {
			GetComponent<Collider>().isTrigger = false;
		}
        else if(presentTouchSurface!= meSurface.TypeofSurface.CurvePlatformUp && presentTouchSurface!=meSurface.TypeofSurface.CurvePlatformDown)
        {
				// Airborne off curve platforms the collider becomes a trigger and no longer
				// collides physically; on a curve it keeps its current setting.
				GetComponent<Collider>().isTrigger = true;
		}
		// Input is cleared every frame here, so a Jump or Slide refused by CheckPlayerInput is not
		// retried.
		inputController.presentInputState =meTouchTracker.InputState.None;
		// While a Start viewport trigger has set changeViewPort, the camera viewport is requested
		// every frame.
		if(changeViewPort ==true)
		{
	       cameraController.ChangeCameraViewPort(0f,0.35f,1f,0.35f,6f);
		}
	}
	
	//to change some variable values at the boss fight starting.
	private void BossFightPlayerUpdate()
	{
		// Update calls this only when bossFightTrigger is set, so the camera change runs each
		// frame; no Move is made, so the player is not moved here.
		if(bossFightTrigger ==true)
		{
			cameraController.ChangeCameraViewPort(0.35f,0f,0.35f,1f,6f);
		}
		switch(playerController.playerState)
		{
			//movement related changes.
			case meCharacterBase.CharacterState.Jump :
			break;
			case meCharacterBase.CharacterState.Falling :
				Fall();
			break;
			case meCharacterBase.CharacterState.OnGround :
				// A slide request becomes a crouch in the boss fight; StartCrouch resets the sub
				// state at once, so each request starts one crouch.
				if(playerController.playerSubState == meCharacterBase.CharacterSubState.Slide)
				{
					Crouch();
				}
			break;
		}
	}
	//gathering collision detection of player with any surface.
	private void OnCollisionEnter(Collision collision)
	{
		GameObject collidedObj= collision.gameObject;
		if(collidedObj.GetComponent<meSurface>() !=null)
		{
			touchingSurface=true;
			// First contact point of the collision.
			surfaceContactPoint= collision.contacts[0].point;
		}
	}
	//gathering collision exit event for player.
	void OnCollisionExit(Collision collision)
    {
		GameObject collidedObj= collision.gameObject;
		if(collidedObj.GetComponent<meSurface>() !=null)
        {
			touchingSurface=false;
		}
	}
	private void OnTriggerEnter(Collider collider)
	{
		GameObject collidedObj= collider.gameObject;
		if(collidedObj.GetComponent<meCameraViewPortTrigger>()!=null)
		{
			animationController.presentState = meBaseCharacterAnimationController.CharacterAnimationStates.Idle;
			// Any viewport trigger sets Idle, the state in which mePlayerHealth stops draining
			// health. Start turns on the per-frame camera change; Stop turns it off and sets
			// bossFightTrigger, which stops horizontal movement in PlayerMovement and routes a
			// boss fight to BossFightPlayerUpdate.
			if(collidedObj.GetComponent<meCameraViewPortTrigger>().presentViewPortType == meCameraViewPortTrigger.ViewportTransition.Start)
			{
				changeViewPort = true;
				
			}
			else if(collidedObj.GetComponent<meCameraViewPortTrigger>().presentViewPortType == meCameraViewPortTrigger.ViewportTransition.Stop)
			{
				changeViewPort = false;
				bossFightTrigger=true;
			}
		}
	}	
}
