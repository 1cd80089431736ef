/*
 * Drives the player's Animator during play and keeps the capsule collider, run sound, particles
 * and projectile firing in step with it. Update does nothing until the level controller has
 * started the level. In StartLevel and BossFight it reads the current state of layer 0 and, if
 * there are exactly two layers, layer 1, then calls ActivateAnimation and
 * StartLevelAnimationControl in that order. ActivateAnimation turns the requested presentState,
 * which other components such as mePlayerController also write, into Animator bool parameters.
 * StartLevelAnimationControl checks which state the Animator has actually reached and clears those
 * bools, restores the collider and resets presentState once the motion has settled.
 */
using UnityEngine;

public class mePlayerAnimationControl : meBaseCharacterAnimationController
{
    /// <summary>
    /// Found by the object name LevelController in Start; its presentGameState and startTheLevel
    /// gate all of Update.
    /// </summary>
    private meLevelController levelController;
    private mePlayerMovementController movementController;
    mePlayerVFXController vfxController;
    mePlayerAudioController audioController;
    meTouchTracker inputController;
    meCameraController camController;
    #region Variables

    /// <summary>
    /// True while the base layer plays Collide, and cleared once that state begins its transition
    /// out.
    /// </summary>
    public bool isInCollisionState;
    CapsuleCollider capsuleCollider;
    mePlayerController playerController;
    /// <summary>
    /// Upright collider center, restored after slides, falls and somersaults; sliding lowers it to
    /// 0.03.
    /// </summary>
    Vector3 colliderCenter = new Vector3(0, .08f, 0);
    #endregion 

    #region AnimationState variables
    /// <summary>
    /// Full-path hashes compared with AnimatorStateInfo.nameHash, so the prefix must match the
    /// layer name: "Base Layer" for layer 0 and "Layer2" for layer 1, or the matching branch in
    /// StartLevelAnimationControl never runs.
    /// </summary>
    static int runState = Animator.StringToHash("Base Layer.Run");  
    static int jumpState = Animator.StringToHash("Base Layer.Jump"); 
    static int fallState = Animator.StringToHash("Base Layer.Falling"); 
    static int collideState = Animator.StringToHash("Base Layer.Collide"); 
    static int slideState = Animator.StringToHash("Base Layer.Slide"); 
    static int slopeSlideState = Animator.StringToHash("Base Layer.SlopeSlide");
    static int jumpShootState = Animator.StringToHash("Base Layer.JumpShoot"); 
    static int shootState = Animator.StringToHash("Layer2.Shoot");
    static int tiredState = Animator.StringToHash("Layer2.Tired");
    static int somersaultState = Animator.StringToHash("Base Layer.Somersault");
    static int winingState = Animator.StringToHash("Base Layer.Winning");

    public mePlayerRunningSFX playerRunSFX;
    public float waitTimeForRunSFX;
    float runSFXCounter;
    #endregion
    public override void Start()
    {
        // Runs before the animator field is assigned below, so the component on this object takes
        // precedence over anything the base sets.
        base.Start();
         
        animator = transform.GetComponent<Animator>();
        presentState = CharacterAnimationStates.Run;
        levelController = GameObject.Find("LevelController").GetComponent<meLevelController>();
        capsuleCollider = GetComponent<CapsuleCollider>();
        // Layer 1 holds the Shoot and Tired states; a weight of 1 lets them show fully over the
        // base layer.
        if (animator.layerCount >= 0)
            animator.SetLayerWeight(1, 1.0f);

        playerController = transform.GetComponent<mePlayerController>();
        movementController = GetComponent<mePlayerMovementController>();
        vfxController = GetComponent<mePlayerVFXController>();
        inputController = GameObject.Find("TouchTracker").GetComponent<meTouchTracker>();
        audioController = GetComponent<mePlayerAudioController>();
        animator.speed = animSpeed;
        // Used only for its stopCameraTranslation flag, which mutes the run sound.
        camController = (meCameraController)FindObjectOfType(typeof(meCameraController));
    }
    /// <summary>
    /// Sets the bool at once and also records Run so the next ActivateAnimation keeps requesting
    /// it.
    /// </summary>
    public void SetAnimationToRun()
    {
        animator.SetBool("Run", true);
        presentState = CharacterAnimationStates.Run;
    }
    /// <summary>
    /// Runs every frame while playing, so each case keeps re-setting its bools until presentState
    /// changes; Shoot resets itself to None so it fires once per request.
    /// </summary>
    void ActivateAnimation()
    {
        switch (presentState)
        {
            case CharacterAnimationStates.Run:
                animator.SetBool("Run", true);
                break;
            case CharacterAnimationStates.Shoot:
                animator.SetBool("Shooting", true);
                // The Shooting bool is switched off again in StartLevelAnimationControl once layer
                // 1 has settled in Shoot.
                presentState = CharacterAnimationStates.None;
                break;
            case CharacterAnimationStates.Slide:
                animator.SetBool("Slide", true);
                // Direction 2 lays the capsule along the Z axis and the lower center keeps it near
                // the ground while sliding; the slide branch of StartLevelAnimationControl puts
                // back direction 1 (Y) and colliderCenter.
                capsuleCollider.direction = 2;
                capsuleCollider.center = new Vector3(0, .03f, 0);
                break;
            case CharacterAnimationStates.SlopeSlide:
                animator.SetBool("SlopeSlide", true);
                // Clearing Fall keeps a slope slide from being replaced by the falling animation.
                animator.SetBool("Fall", false);
                break;
            case CharacterAnimationStates.Falling:
               
                  // While grounded this case does nothing, and presentState stays Falling until
                  // something else changes it.
                  if(movementController.isGrounded == false)
                  {
                       animator.SetBool("Fall", true);
                       capsuleCollider.direction = 1;
                  }
                
                break;
            // The work for StopSlide is done in the slide branch of StartLevelAnimationControl,
            // which checks for this value.
            case CharacterAnimationStates.StopSlide:
              
                break;
            case CharacterAnimationStates.StopSlopeSlide:
                animator.SetBool("SlopeSlide", false);
                break;
            case CharacterAnimationStates.Somersault:
                capsuleCollider.center = colliderCenter;
                animator.SetBool("Slide", false);
                animator.SetBool("SlopeSlide",false);
                 // The Somersault bool follows ground contact each frame: true while airborne,
                 // false once landed.
                 if(movementController.isGrounded==true)
                {
                     animator.SetBool("Somersault", false);
                 }
                 else
                 { 
                    animator.SetBool("Somersault", true);
                 }
               break;
            case CharacterAnimationStates.Collide:
                animator.SetBool("Collide", true);
                
                break;
            case CharacterAnimationStates.Tired:
                // Winning and Run are cleared so Tired is the only one of these three left set.
                animator.SetBool("Winning", false);
                animator.SetBool("Run", false);
               
                animator.SetBool("Tired", true);
           
                break;
            case CharacterAnimationStates.WinningState:
                animator.SetBool("Winning", true);
                break;
            default:
                break;
        }
    }
    void StartLevelAnimationControl()
    {
         
        // Only one branch runs per frame, chosen by the base layer state reached, not by
        // presentState.
        if ( currentBaseState.nameHash == runState)
        {
            // The run sound plays only while grounded, not sliding and with the camera still
            // moving; otherwise it is muted each frame.
            if (movementController.isGrounded && !movementController.isPlayerSliding && !camController.stopCameraTranslation)
            {
                playerRunSFX.PlayRunningSFX();
            }
                
            else          
               playerRunSFX.MuteRunningSFX();
            // LeftLeg and RightLeg are Animator float parameters; each above 0.02 triggers a run
            // particle, so both can fire in one frame.
            if (animator.GetFloat("LeftLeg") > 0.02f)
                vfxController.PlayerVFXTrigger(mePlayerVFXController.TypeOfParticle.Run);
            if (animator.GetFloat("RightLeg") > 0.02f)
                vfxController.PlayerVFXTrigger(mePlayerVFXController.TypeOfParticle.Run);

            if (layer2BaseState.nameHash == shootState)
            {
                // Acts only once layer 1 has finished transitioning into Shoot.
                if (!animator.IsInTransition(1))
                {
                    animator.SetBool("Shooting", false);
                    float currentTime = animator.GetFloat("EndOfShoot");
                    // The shot fires when EndOfShoot is in [0.04, 0.05) and shootOnce is true;
                    // clearing shootOnce stops later frames in that window firing again, e.g.
                    // 0.041 then 0.047 gives one shot.
                    if (currentTime >= .04f && currentTime < .05f && movementController.shootOnce)
                    {
                        movementController.FireProjectile();
                        movementController.shootOnce = false;
                    }
                }
            }
            else if(layer2BaseState.nameHash == tiredState)
            {
                
          }
        }
        else if(currentBaseState.nameHash == slideState)
        {
            // Waits until the slide state is fully entered before checking for its end.
            if(!animator.IsInTransition(0))
            {
                // Leaving the ground or reaching a CurvePlatformUp surface both end the slide and
                // clear the player's sub state.
                if (movementController.isPlayerInAir)
                {
                    presentState = CharacterAnimationStates.StopSlide;
                    playerController.playerSubState = meCharacterBase.CharacterSubState.None;
                }

                if (movementController.surfaceType == meSurface.TypeofSurface.CurvePlatformUp)
                {
                    presentState = CharacterAnimationStates.StopSlide;
                    playerController.playerSubState = meCharacterBase.CharacterSubState.None;
                }

                // Also catches StopSlide requested elsewhere; restores the upright collider, stops
                // dust and resets to None so ActivateAnimation stops setting Slide.
                if (presentState == CharacterAnimationStates.StopSlide)
                {
                    animator.SetBool("Slide", false);
                    vfxController.StopVFX((int)mePlayerVFXController.TypeOfParticle.Dust);
                    capsuleCollider.direction = 1;
                    capsuleCollider.center = colliderCenter;
                    presentState = CharacterAnimationStates.None;
                }
            }
        }

        else if(currentBaseState.nameHash == slopeSlideState)
        {
            if(!animator.IsInTransition(0))
            {
                // Repeated every frame of the slope slide; the audio controller only starts a clip
                // when its source is idle.
                playerRunSFX.MuteRunningSFX();
                audioController.TypeOfSFXTobePlayer(mePlayerAudioController.TypeOfSFX.Sliding);
            }

        }
        else if (currentBaseState.nameHash == fallState)
        {
            // On landing from a settled fall the collider is upright again, a landing particle
            // plays, Fall is cleared and both the player state and presentState go back to None.
            if (!animator.IsInTransition(0))
            {
                capsuleCollider.direction = 1;
                capsuleCollider.center = colliderCenter;
                if (movementController.isGrounded)
                {
                    vfxController.PlayerVFXTrigger(mePlayerVFXController.TypeOfParticle.Jump);
                    animator.SetBool("Fall", false);
                    playerController.playerState = meCharacterBase.CharacterState.None;
                    presentState = CharacterAnimationStates.None; 
                  }  
            }
        }
        else if(currentBaseState.nameHash == somersaultState)
        {
             // Set on every frame of the somersault, including during the transition into it.
             capsuleCollider.direction = 1;

             if (!animator.IsInTransition(0))
             {
                 
                  if (movementController.isGrounded == true)
                  {
                       vfxController.PlayerVFXTrigger(mePlayerVFXController.TypeOfParticle.Jump);
                       animator.SetBool("Fall", false);
                       animator.SetBool("Somersault", false);

                       // Landing clears the jump flag and makes the collider solid again rather
                       // than a trigger.
                       movementController.jumpTriggered = false;
                       capsuleCollider.isTrigger = false;
                       presentState = CharacterAnimationStates.None;
                  } 
            }
        }
        else if (currentBaseState.nameHash == collideState)
        {
            isInCollisionState = true;
            if(movementController.isPlayerInAir==true)
            {
                animator.SetBool("Collide", false);
                animator.SetBool("Fall", false);
            }
            // Once Collide starts transitioning out, all related bools are cleared and the
            // collision flag drops; while it still plays, only Shooting is held off.
            if (animator.IsInTransition(0))
            {
                animator.SetBool("Collide", false);
                animator.SetBool("Shooting", false);
                animator.SetBool("Fall", false);
                
                presentState = CharacterAnimationStates.None;
                isInCollisionState = false;
            }
            else
            {
                animator.SetBool("Shooting", false);
            }
        }
        else if (currentBaseState.nameHash == winingState)
        {
            // The first frame in Winning pushes the player up by 2.5 once; nothing here resets
            // playWinAnim, so the hop does not repeat unless another component clears it.
            if (playWinAnim == false)
            {
                movementController.amountToMove.y = 2.5f;
                movementController.MovePlayer(movementController.amountToMove);
                playWinAnim = true;
            }
            // Leaving Winning returns the request to Run.
            if (animator.IsInTransition(0))
            {
                animator.SetBool("Winning", false);
                presentState = CharacterAnimationStates.Run;
            }
        }
        
    }
    public bool playWinAnim;
    public override void Update()
    {
         
        // Returns before base.Update, so no animation state is read while waiting to start.
        if (levelController.presentGameState == meGameControllerBase.GameState.ReadyToStartLevel || levelController.startTheLevel == false)
            return;

        base.Update();
        currentBaseState = animator.GetCurrentAnimatorStateInfo(0);
        // With any other layer count layer2BaseState keeps its previous value.
        if (animator.layerCount == 2)
            layer2BaseState = animator.GetCurrentAnimatorStateInfo(1);

        switch (levelController.presentGameState)
        {
            case meGameControllerBase.GameState.StartLevel:
                // animSpeed is reapplied each frame so changes to it take effect while playing.
                animator.speed = animSpeed;
                ActivateAnimation();
                 StartLevelAnimationControl();
                break;
            case meGameControllerBase.GameState.BossFight:
                animator.speed = animSpeed;
                ActivateAnimation();
                 StartLevelAnimationControl();
                break;
            case meGameControllerBase.GameState.EndLevel:
                     // In EndLevel and StopLevel ActivateAnimation is not called, so only Tired is
                     // set here and Run keeps its last value.
                     animator.SetBool("Tired", true);
  
                break;
            case meGameControllerBase.GameState.StopLevel:
                animator.SetBool("Tired", true);
                
                break;
        }
    }
}
