//########################################################
//  MovementController.cs
//  Summary	-  Controls Movement for the Player
//  Created -  15/04/2015
//########################################################
using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the player by setting its position directly rather than through physics forces.
/// FixedUpdate probes the surface below and runs PlayerUpdate, which turns the pending character
/// state into a jump, slide or shot, applies speed and gravity to amountToMove and hands it to
/// MovePlayer. Update only reads keyboard input and turns it into that character state.
/// </summary>
public class mePlayerMovementController : MonoBehaviour {
    //--------------------------------------------------
    //GetControllerReferences
    //--------------------------------------------------
    Transform                       playerTransform;
	mePlayerAnimationControl		playerAnimationController;
	meTouchTracker                  inputController;
	mePlayerController              playerController;
	mePlayerVFXController           vfxController;
    meProjectile                    playerProjectile;
    meCameraController              cameraController;
    meLevelController               levelController;
    meSurface                       surfaceObject;
    mePlayerAudioController         audioController;

    [HideInInspector]
    public bool shootOnce = false;

    //--------------------------------------------------
    //Assign Control variables
    //--------------------------------------------------
    
    Ray                              rayVertical;
    RaycastHit                       verticalHit;

    Ray                             rayHorizontal;
    RaycastHit                      horizontalHit;

    Ray                             rayHorizontalLeft;
    RaycastHit                      leftHit;

    public bool                     jumpTriggered;
    public bool                     isPlayerInAir;
    public bool                     isPlayerSliding;
    public bool						isGrounded;

	int								counterForSomersault;
	int								maxSomersaultValue; //number that decides number of somersaults after jump
    
    /// <summary>
    /// currentSpeed is moved toward targetSpeed by acceleration per second in
    /// MoveTowardsOptimumSpeed and becomes the x step of each physics update.
    /// </summary>
    public float					targetSpeed;
    public float                    currentSpeed;
    public float                    acceleration;

    /// <summary>
    /// PlayerUpdate sets this every physics step, 0 when grounded and 9.8 otherwise, so any
    /// Inspector value is overwritten.
    /// </summary>
    public float                    gravity;

    /// <summary>
    /// Applied as an upward move per physics step, not multiplied by time; gravity then takes it
    /// away a little each step.
    /// </summary>
    public float                    jumpElevation;
    float                           playerJumpElevation;
    public float                    speedOnSlope;
    public float                    jumpElevationOnSlope;

    /// <summary>
    /// After each MovePlayer call this holds the vertical move actually applied after ground
    /// clamping, and IsPlayerFalling reads it in the next step.
    /// </summary>
    public float                    deltaY;
    /// <summary>
    /// Seconds a slide lasts before SlideDown calls StopSlide.
    /// </summary>
    public float                    slidingTime;


    /// <summary>
    /// Clearance MovePlayer keeps between the player's origin and the ground it lands on.
    /// </summary>
    float							minimumOffset				=	0.5f;

    /// <summary>
    /// Pending move per physics step: x is recomputed from speed each step, while y carries over
    /// and accumulates the jump and gravity.
    /// </summary>
    public Vector3                  amountToMove;       

    //--------------------------------------------------
    //SurfaceType
    //--------------------------------------------------
    public LayerMask                collisionMask;
    /// <summary>
    /// Written by FixedUpdate's downward probe; PlayerUpdate, Jump and the input checks branch on
    /// it.
    /// </summary>
    public meSurface.TypeofSurface  surfaceType                  =   meSurface.TypeofSurface.None;

    void Start() {
		//---------------------------------------------------
		//Get references
		//---------------------------------------------------
		playerTransform                 = transform;
        levelController                 = GameObject.Find("LevelController").GetComponent<meLevelController>();
		playerAnimationController       = GetComponent<mePlayerAnimationControl>();
    	inputController                 = GameObject.Find("TouchTracker").GetComponent<meTouchTracker>();
        playerController                = GetComponent<mePlayerController>();
        vfxController                   = GetComponent<mePlayerVFXController>();
        playerProjectile                = GameObject.Find("Projectile").GetComponent<meProjectile>();
        cameraController                = GameObject.Find("MainCamera").GetComponent<meCameraController>();
        
        //------------------------------------------------------
        //Initialise variables
        //------------------------------------------------------
        isGrounded                  = true;
        isPlayerSliding             = false;
        isPlayerInAir               = false;
        audioController             = GetComponent<mePlayerAudioController>();
		
		// Random.Range with floats includes both ends, so truncating gives 1 to 4, and 5 only on
		// an exact draw of 5.
		maxSomersaultValue 			= (int)(Random.Range(1f, 5f));
    }

	public void Jump() {
        amountToMove.y        =       0;
        if (surfaceType == meSurface.TypeofSurface.CurvePlatformUp) {
            amountToMove.y    =   jumpElevationOnSlope;
        }
        else {
            amountToMove.y = jumpElevation;
        }
        // The collider becomes a trigger so the rising player passes through colliders above;
        // IsPlayerFalling makes it solid again once the descent starts.
        GetComponent<Collider>().isTrigger = true;

        audioController.TypeOfSFXTobePlayer(mePlayerAudioController.TypeOfSFX.Jump);
        //-----------------------------------------------
        //Change presentstate to Jump
        //-----------------------------------------------
        if (playerAnimationController.presentState != meBaseCharacterAnimationController.CharacterAnimationStates.WinningState)
            playerAnimationController.presentState = meBaseCharacterAnimationController.CharacterAnimationStates.Somersault;
    }

    void Fire() {
            // jumpTriggered is set on a jump and cleared when the fall begins; while it is set,
            // the airborne shooting animation is chosen.
            if(jumpTriggered)
                playerAnimationController.presentState = meBaseCharacterAnimationController.CharacterAnimationStates.JumpShoot;
            else
                playerAnimationController.presentState = meBaseCharacterAnimationController.CharacterAnimationStates.Shoot;
    }

    public void FireProjectile() {
        // Spawns through the meProjectile found by name at Start; Fire above only changes the
        // animation.
        playerProjectile.Fire();
    }

    IEnumerator SlideDown(float time) {
        // The cast gives Dust's index 0, which is the slot PlayDustVFX uses for both its particle
        // and its trigger point.
        vfxController.PlayDustVFX((int)mePlayerVFXController.TypeOfParticle.Dust);
        playerAnimationController.presentState      = meBaseCharacterAnimationController.CharacterAnimationStates.Slide;
        isPlayerSliding = true;
        audioController.TypeOfSFXTobePlayer(mePlayerAudioController.TypeOfSFX.Sliding);
        yield return new WaitForSeconds(time);
        StopSlide();
    }

    void StopSlide() {
        playerAnimationController.presentState      = meBaseCharacterAnimationController.CharacterAnimationStates.StopSlide;
        playerController.playerSubState             = meCharacterBase.CharacterSubState.None;
        isPlayerSliding                             = false ;
        vfxController.StopVFX((int)mePlayerVFXController.TypeOfParticle.Dust);
        // Stops every coroutine on this component, including a SlideDown still waiting, so a slide
        // ended early by a jump does not run StopSlide again when its timer expires.
        StopAllCoroutines();
   }

    void StopSlopeSlide () {
        vfxController.StopVFX((int)mePlayerVFXController.TypeOfParticle.SlopeSlide);
        playerAnimationController.presentState      = meBaseCharacterAnimationController.CharacterAnimationStates.StopSlopeSlide;
        playerController.playerSubState             = meCharacterBase.CharacterSubState.None;
    }

    void Slide(float time) {
        StartCoroutine(SlideDown(time));
    }

    float MoveTowardsOptimumSpeed(float current, float target, float accl) {
        float animTargetSpeed = playerAnimationController.animSpeed;
        // Speeds are compared by their ceilings, so values within the same whole unit snap
        // together. With target 10 and current 9.2, both ceilings are 10, so current becomes 10
        // and the animation runs at 1. With current 8.7 the ceiling is 9, so current gains accl ×
        // deltaTime instead.
        if (Mathf.CeilToInt(target) == Mathf.CeilToInt(current)) {
            current = target;
            playerAnimationController.animSpeed = 1;
        }
        else {
            current += accl * Time.deltaTime;
            // While below 1, the animation speed climbs by deltaTime per call, for example from
            // the 0.85 set on an upward slope back toward 1.
            if (animTargetSpeed < 1) animTargetSpeed += Time.deltaTime * 1f;
            playerAnimationController.animSpeed = animTargetSpeed;
        }
        return current;
    }

	public void CheckPlayerInput() {
        // Keys write the same input state that the touch tracker holds, so keyboard and touch go
        // through the one switch below.
        if (Input.GetKeyDown(KeyCode.UpArrow)) {
            inputController.presentInputState = meTouchTracker.InputState.Jump;
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow)) {
            if (isPlayerSliding == false && isPlayerInAir == false) {
                inputController.presentInputState = meTouchTracker.InputState.Fire;
            }
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow)) {
            if (isGrounded == true && isPlayerInAir == false) {
                inputController.presentInputState = meTouchTracker.InputState.Slide;
            }
        }


        if (playerAnimationController.presentState != meBaseCharacterAnimationController.CharacterAnimationStates.Collide) {
            // Jump and Slide inputs that cannot act yet are left set and retried each frame, so a
            // jump pressed in the air fires on landing; a refused Fire is cleared. A character
            // state set here is acted on by PlayerUpdate in the next physics step.
            switch (inputController.presentInputState) {
                case meTouchTracker.InputState.Jump:
                    if (isGrounded == true) {
                        playerController.playerState = meCharacterBase.CharacterState.Jump;
                    }
                    break;
                case meTouchTracker.InputState.Slide:
                    if (isGrounded == true && jumpTriggered == false) {
                        playerController.playerState = meCharacterBase.CharacterState.Slide;
                    }
                    break;
                case meTouchTracker.InputState.Fire:
                    if (isPlayerSliding == false && isPlayerInAir == false && surfaceType != meSurface.TypeofSurface.CurvePlatformUp) {
                        playerController.playerState = meCharacterBase.CharacterState.Fire;
                        shootOnce = true;
                    }
                    else {
                        inputController.presentInputState = meTouchTracker.InputState.None;
                    }
                    break;
            }
        }
        else {
            // A collision animation discards any pending input.
            inputController.presentInputState = meTouchTracker.InputState.None;
        }
    }
    
    void IsPlayerFalling() {
        //---------------------------------------
        //Check If player is falling or not!
        //---------------------------------------
        if (isGrounded == false && deltaY < -0.5f && playerAnimationController.presentState != meBaseCharacterAnimationController.CharacterAnimationStates.SlopeSlide) {
			if(playerAnimationController.presentState != meBaseCharacterAnimationController.CharacterAnimationStates.Somersault && !playerAnimationController.playWinAnim)
            	playerAnimationController.presentState = meBaseCharacterAnimationController.CharacterAnimationStates.Falling;

            // Makes the collider solid again after Jump turned it into a trigger.
            GetComponent<Collider>().isTrigger = false;

            isPlayerInAir   = true;
            // Clearing jumpTriggered lets a later Ground or Platform step zero the vertical move
            // on landing.
            jumpTriggered   = false;
        }
    }

    void PlayerUpdate() {
        // Each action case ends with FlushOutIStates, so one input produces one action; Falling is
        // not flushed.
        switch (playerController.playerState) {
            //---------------------------------------------
            //Jump
            //---------------------------------------------
            case meCharacterBase.CharacterState.Jump:
                if (isPlayerSliding == false) {
                    if (playerAnimationController.presentState == meBaseCharacterAnimationController.CharacterAnimationStates.SlopeSlide) {
                        StopSlopeSlide();
                    }
                    Jump();
                }
                else {
                    // A jump during a slide ends the slide first, which also cancels its pending
                    // timer.
                    StopSlide();
                    Jump();
                }
                jumpTriggered       = true;
                isPlayerInAir       = true;
                isGrounded          = false;
                FlushOutIStates();
                break;
            //--------------------------------------------
            //Slide
            //--------------------------------------------
            case meCharacterBase.CharacterState.Slide:
                // A slide request on an upward slope is dropped but still flushed.
                if (surfaceType != meSurface.TypeofSurface.CurvePlatformUp) { 
                    Slide(slidingTime);
                } 
                FlushOutIStates();
                break;
            //------------------------------------------------
            //Fire
            //------------------------------------------------
            case meCharacterBase.CharacterState.Fire:
                if (playerAnimationController.presentState != meBaseCharacterAnimationController.CharacterAnimationStates.Collide)
                {
                    Fire();
                }

                FlushOutIStates();
                break;

            case meCharacterBase.CharacterState.Falling:
                isPlayerInAir = true;
                break;
        }

        //-----------------------------------------
        //Check if Grounded and assign gravity
        if (isGrounded) gravity = 0;
        else gravity = 9.8f;

        //------------------------------------------
        //This is done Getting hit in the ground we move out of the tunnel
        //this controls repeatition of the code, this can be changed when the ground character faces obstacles
        //otherwise make it a bool
        //------------------------------------------
        
        if (surfaceType == meSurface.TypeofSurface.Ground || surfaceType == meSurface.TypeofSurface.Platform) {
            // Touching ground or a platform restores the normal jump elevation and ends the
            // airborne state.
            playerJumpElevation     = jumpElevation;
            isPlayerInAir           = false;
           
			//--------------------------------------
			//Assign elevation to zero when no jump is triggered.

			if(!jumpTriggered )
				amountToMove.y      = 0;

			//-------------------------------------
			//Change anim state from Slopeslide if reached here.
			if (playerAnimationController.presentState == meBaseCharacterAnimationController.CharacterAnimationStates.SlopeSlide ||
                playerAnimationController.presentState == meBaseCharacterAnimationController.CharacterAnimationStates.Falling) {
                // StopSlopeSlide also stops the slope-slide particles and clears the sub-state.
                playerAnimationController.presentState = meBaseCharacterAnimationController.CharacterAnimationStates.StopSlopeSlide;
                StopSlopeSlide();
            }
      }
        else if (surfaceType == meSurface.TypeofSurface.CurvePlatformUp) {
            // Speed is reset to speedOnSlope at the start of every step on the slope, except once
            // the level is stopped, and MoveTowardsOptimumSpeed below adjusts only from that
            // value.
            if(levelController.presentGameState != meGameControllerBase.GameState.StopLevel)
                currentSpeed                = speedOnSlope;
            playerJumpElevation         = jumpElevationOnSlope;
            playerAnimationController.animSpeed         = 0.85f;
            if (isGrounded == true && isPlayerInAir == false && jumpTriggered == false)  { 
                amountToMove.y = 0;
            }
            // Clears any velocity the Rigidbody picked up, so physics does not move the player on
            // the slope alongside the manual movement.
            GetComponent<Rigidbody>().velocity = Vector3.zero;
             
        }
        else if (surfaceType == meSurface.TypeofSurface.CurvePlatformDown) {
            isPlayerInAir               = false;
            // This runs every step on a downhill slope, so the slope-slide animation and particles
            // are requested again each time unless a somersault is playing.
            if (playerAnimationController.presentState  != meBaseCharacterAnimationController.CharacterAnimationStates.Somersault) {
                playerAnimationController.presentState = meBaseCharacterAnimationController.CharacterAnimationStates.SlopeSlide;
                vfxController.PlayerVFXTrigger(mePlayerVFXController.TypeOfParticle.SlopeSlide);
            }
        }
        else if(surfaceType == meSurface.TypeofSurface.PlatformMovable) {
            isPlayerInAir = false;
            // surfaceObject is the meSurface last found by FixedUpdate's probe.
            surfaceObject.isPlayerTouching = true;
        }
        else {
            gravity = 9.8f;
        }

		currentSpeed = MoveTowardsOptimumSpeed(currentSpeed, targetSpeed, acceleration);
       
		//------------------------------------------
		//Move Vectorially
		//------------------------------------------
		amountToMove.x = currentSpeed * Time.deltaTime;
        // In FixedUpdate, deltaTime is the physics step. At 0.02 s, a gravity of 9.8 takes 0.196
        // off y per step, so a jump elevation of 2 rises for about 10 steps and then falls until
        // the cap below.
        amountToMove.y -= gravity * Time.deltaTime;

        // Caps the fall at 3.75 units per physics step.
        if (amountToMove.y < -3.75f)
            amountToMove.y = -3.75f;

        // The falling check is skipped during a slide, so the slide animation is not replaced.
        if (!isPlayerSliding) {
            IsPlayerFalling();
        }

		MovePlayer(amountToMove);
	}

    void FlushOutIStates() {
        inputController.presentInputState  =   meTouchTracker.InputState.None;
        playerController.playerState       =   meCharacterBase.CharacterState.None;
    }

    public void MovePlayer(Vector3 moveAmount) {
        // deltaY is stored before any clamping and then overwritten below, so after the call it
        // holds the move actually applied.
        deltaY                      			= moveAmount.y;
        float           newX                    = moveAmount.x;
        Vector3         currentPosition         = playerTransform.position;
        int             signY                   = (int)Mathf.Sign(deltaY);
        
        rayVertical                 =       new Ray(currentPosition, Vector3.down);
        
		rayHorizontal               =       new Ray(currentPosition + new Vector3(0, 5, 0), Vector3.right);

        // The ray reaches only this step's fall plus the clearance, so ground further down is
        // ignored; an upward step is left as it is.
        if (deltaY < 0 && Physics.Raycast(rayVertical, out verticalHit, Mathf.Abs(deltaY) + minimumOffset, collisionMask)) {

            float       distanceToGround    = Vector3.Distance(rayVertical.origin, verticalHit.point);
            
            if(distanceToGround > minimumOffset) {
                // The landing stops minimumOffset above the hit. A fall of 3 with ground 2 below
                // casts a 3.5 ray and hits at a distance of 2, so deltaY becomes 2 × -1 + 0.5 =
                // -1.5.
                deltaY                      = distanceToGround * signY + minimumOffset;
            }
            else {
                // Within the clearance, no vertical move is made.
                deltaY                      = 0;
            }
        }
       
 
        // While grounded, downward moves are cancelled except on a downhill slope, where the
        // player has to follow the surface down.
        if (isGrounded == true && deltaY < 0 && surfaceType != meSurface.TypeofSurface.CurvePlatformDown) {
            deltaY                      = 0;
        }
        
        // In the Idle animation state the player does not move at all, either horizontally or
        // vertically.
        if(playerAnimationController.presentState != meBaseCharacterAnimationController.CharacterAnimationStates.Idle) {
            Vector3 velocity            = new Vector3(newX, deltaY, 0);
           playerTransform.position      += velocity;
        }
       
    }

    void FixedUpdate()
    {
        // Nothing moves before the level has started, matching the same guard in Update.
        if (levelController.presentGameState == meGameControllerBase.GameState.ReadyToStartLevel || !(levelController.startTheLevel))
            return;
        rayVertical                 =       new Ray(playerTransform.position + new Vector3(0, 0, 0), Vector3.down);
        rayHorizontal = new Ray(playerTransform.position + new Vector3(0, 5, 0), Vector3.right);
        rayHorizontalLeft = new Ray(playerTransform.position + new Vector3(-1f, 0, 0), new Vector3(-1f, -1f, 0));


        // The surface probe reaches 2 units below the origin, so any surface within that distance
        // counts as ground.
        if (Physics.Raycast(rayVertical, out verticalHit, 2, collisionMask)) {
            Debug.DrawRay(rayVertical.origin, rayVertical.direction, Color.red);

            meSurface surface = verticalHit.collider.gameObject.GetComponent<meSurface>();
            // A hit with no meSurface keeps the last surface and its type.
            if (surface != null) {
                surfaceObject           = surface;
                surfaceType             = surface.presentSurface;
                isGrounded              = true;
            }
        }
        else {
            // No surface in reach means airborne, and PlayerUpdate then applies gravity.
            surfaceType                 = meSurface.TypeofSurface.None;
            isPlayerInAir               = true;
            isGrounded                  = false;
        }

        // At EndLevel the probe still updates the surface, but nothing is moved.
        if (levelController.presentGameState != meGameControllerBase.GameState.EndLevel) {
            PlayerUpdate();
        }
    }

	void Update () {

        // Input is not read before the level starts or while it is paused, and the check below
        // also skips it after the level stops or while the camera has stopped translating.
        if (levelController.presentGameState == meGameControllerBase.GameState.ReadyToStartLevel || 
            !(levelController.startTheLevel) || levelController.presentGameState == meGameControllerBase.GameState.PauseLevel )
           return;

        if (levelController.presentGameState != meGameControllerBase.GameState.StopLevel && cameraController!=null) {
            if(!cameraController.stopCameraTranslation) {
                CheckPlayerInput();
            } 
        }
    }
}
