/*
 * Reacts to game state changes and trigger contacts for the player. Each frame Update checks
 * levelController.presentGameState. In StartLevel and BossFight, health at or below zero switches
 * the level to StopLevel. StopLevel zeroes movement speed, plays the tired sound once and requests
 * the Tired animation, and TransitionToBossFight loads BossScene. OnTriggerEnter finds what was
 * touched by checking component types in a fixed order and changes health through the health
 * component: collectables add their gain, while damaging objects subtract their damageRate and
 * play a hit sound and particle.
 */
using UnityEngine;
using System.Collections;

public class mePlayerController : meCharacterBase
{
    #region Reference variables
    meLevelController levelController;
    mePlayerMovementController playerMovementController;
    mePlayerHealthPowerController playerHealthPowerController;
    mePlayerAnimationControl animationController;
    Transform playerTransform;
    mePlayerVFXController vfxController;
    public GameObject impactEffect;

    meBossSpawnController bossSpawnController;

    meCameraShake cameraShake;

    public Camera playerCam;
    meCameraController cameraController;
    mePlayerAudioController audioController;
    #endregion

    #region Player state machine variables

    /// <summary>
    /// Also written by the animation component, which resets playerState on landing and
    /// playerSubState when a slide ends.
    /// </summary>
    public meCharacterBase.CharacterState playerState;
    public meCharacterBase.CharacterSubState playerSubState;
    
    #endregion

    #region Blinking variables
    public Renderer playerRenderer;
    public bool enableBlink;
    /// <summary>
    /// Blink settings: timePeriod is the wait before the renderer is shown again, and delta is the
    /// time spent in each hidden or shown phase.
    /// </summary>
    public float timePeriod;
    public float counterRenderer;
    public float deltaCounter;
    public float delta;
    
    #endregion
     
    void Start()
    {
      levelController = GameObject.Find("LevelController").GetComponent<meLevelController>();
      playerTransform = transform;
      vfxController = GetComponent<mePlayerVFXController>();
      animationController = GetComponent<mePlayerAnimationControl>();
      playerMovementController = GetComponent<mePlayerMovementController>();
      playerHealthPowerController = GameObject.Find("PlayerHealthPowerController").GetComponent<mePlayerHealthPowerController>();

      // Reference height compared against touchPoint in AdjustPlayerYPosition.
      previousYPosition = transform.position.y;

      cameraShake = (meCameraShake)FindObjectOfType(typeof(meCameraShake));
      rendererState = renderTrigger.Off; 
      deltaCounter = 0.0f;

      bossSpawnController = (meBossSpawnController)FindObjectOfType(typeof(meBossSpawnController));
      cameraController = GameObject.Find("MainCamera").GetComponent<meCameraController>();
      audioController = GetComponent<mePlayerAudioController>();
    }

    /// <summary>
    /// Shared by every damaging contact: plays a Hit clip and the energy-loss particle.
    /// </summary>
    public void CollideImpact()
    {
        audioController.TypeOfSFXTobePlayer(mePlayerAudioController.TypeOfSFX.Hit);
        vfxController.PlayerVFXTrigger(mePlayerVFXController.TypeOfParticle.EnergyLoss);
    }
    /// <summary>
    /// Snaps only the Y position to touchPoint.y, leaving X and Z as they are.
    /// </summary>
    void AdjustPlayerYPosition()
    {
        if (previousYPosition - touchPoint.y != 0)
        {
            playerTransform.position = new Vector3(playerTransform.position.x, touchPoint.y, playerTransform.position.z);
        }
    }
    void Update()
    {
        switch (levelController.presentGameState)
        {
            case meGameControllerBase.GameState.StartLevel:
                {
                    // Health is checked every frame, so the switch to StopLevel happens on the
                    // first frame it is at or below zero.
                    if (playerHealthPowerController.healthComponent.playerHealth <= 0)
                    { 
                        levelController.presentGameState = meGameControllerBase.GameState.StopLevel; 
                    }
                }
                break;
            case meGameControllerBase.GameState.TransitionToBossFight:
                 {
                     // Runs on every Update for as long as the state stays TransitionToBossFight.
                     meLoadingController.levelTobeLoaded = "BossScene";
                     meLoadingController.LoadLevel();
                 }
                 break;
            case meGameControllerBase.GameState.BossFight:
                {
                    if (playerHealthPowerController.healthComponent.playerHealth <= 0)
                    {
                        levelController.presentGameState = meGameControllerBase.GameState.StopLevel;
                    }
                 }
                break;
            case meGameControllerBase.GameState.PauseLevel:
                 
                break;
            case meGameControllerBase.GameState.EndLevel:
                 animationController.presentState = meBaseCharacterAnimationController.CharacterAnimationStates.Tired;
                break;
            case meGameControllerBase.GameState.Restart:
                 
                break;
            case meGameControllerBase.GameState.StopLevel:
                 // Both speeds are zeroed so the player stops and does not accelerate back.
                 playerMovementController.targetSpeed = 0.0f;
                playerMovementController.currentSpeed = 0.0f;
                // playaudioOnce is never reset here, so the tired sound plays once for the
                // lifetime of this component.
                if (playaudioOnce == false)
                {
                    audioController.TypeOfSFXTobePlayer(mePlayerAudioController.TypeOfSFX.Tired);
                    playaudioOnce = true;

                }
                animationController.presentState= meBaseCharacterAnimationController.CharacterAnimationStates.Tired;
                break;
             case meGameControllerBase.GameState.ReadyToStartLevel:
                 break;
        }

    }

    void OnTriggerEnter(Collider collider)
    {
        GameObject collidedObj= collider.gameObject;

        // Only the first matching type counts, so an object that is both a collectable and an
        // obstacle is treated only as a collectable.
        if (collidedObj.GetComponent<meCollectableController>() != null)
        {
            if (collidedObj.GetComponent<meCollectableController>() != null)
            {
                meCollectableController collectable = collider.gameObject.GetComponent<meCollectableController>();
                // Gain is passed as positive and all damage as negative to the same
                // UpdatePlayerHealth call.
                playerHealthPowerController.healthComponent.UpdatePlayerHealth(collectable.eneryGainRate);
                if (collectable.presentType == meCollectableController.CollectableType.Fruit)
                {
                    vfxController.PlayerVFXTrigger(mePlayerVFXController.TypeOfParticle.MakhanCollect);
                }
                audioController.PlayCollectableSFX();
                // Incremented for every collectable, whether or not it is a Fruit.
                levelController.numberOfGemsCollected++;
            }
        }
        else if (collidedObj.gameObject.GetComponent<meObstacleController>() != null)
        {
            meObstacleController obstacle = collidedObj.gameObject.GetComponent<meObstacleController>();
            playerHealthPowerController.healthComponent.UpdatePlayerHealth(-obstacle.damageRate);
            CollideImpact();
        }
        else if (collidedObj.GetComponent<meEndOfGameTrigger>() != null)
        {
           
            // Touching the end trigger requests Restart, which Update itself leaves unhandled.
            levelController.presentGameState = meGameControllerBase.GameState.Restart;

        }
        else if (collidedObj.GetComponent<meEnemyController>() != null)
        {
             meEnemyController enemy = collidedObj.GetComponent<meEnemyController>();
             playerHealthPowerController.healthComponent.UpdatePlayerHealth(-enemy.damageRate);
             CollideImpact();
            
        }
        else if (collidedObj.GetComponent<meBossWeaponBase>() != null)
        {
            float damageRate = collidedObj.GetComponent<meBossWeaponBase>().damageRate;
            playerHealthPowerController.healthComponent.UpdatePlayerHealth(-damageRate);
            CollideImpact();
        }
        else if (collidedObj.GetComponent<meMoralController>() != null)
        {
            // The remaining count drops only during a boss fight and never below zero; damage
            // applies in every state.
            if (levelController.presentGameState == meGameControllerBase.GameState.BossFight && 
                bossSpawnController.numberOfMoralsTobeCollected > 0)
            {
                bossSpawnController.numberOfMoralsTobeCollected--;
            }     
            float damageRate = collidedObj.GetComponent<meMoralController>().damageRate;
            playerHealthPowerController.healthComponent.UpdatePlayerHealth(-damageRate);

            CollideImpact();
        }
    }
    /// <summary>
    /// The toggle step runs once per coroutine start, since there is no loop; after waiting
    /// timePeriod seconds the renderer is shown again and enableBlink is cleared.
    /// </summary>
    IEnumerator RendererEnabled()
    {

        // counterRenderer builds up across starts and is not reset here, so once it reaches
        // timePeriod later starts skip the toggle.
        if (counterRenderer < timePeriod)
        {
            switch (rendererState)
            {
                case renderTrigger.Off:
                    {
                        // Off hides the renderer while deltaCounter is under delta, then flips to
                        // On and restarts the count; On does the reverse.
                        if (deltaCounter < delta)
                        {
                            playerRenderer.enabled = false;
                            deltaCounter += Time.deltaTime;
                        }
                        else
                        {
                            rendererState = renderTrigger.On;
                            deltaCounter = 0;
                        }
                    }
                    break;
                case renderTrigger.On:
                    {
                        if (deltaCounter < delta)
                        {
                            playerRenderer.enabled = true;
                            deltaCounter += Time.deltaTime;
                        }
                        else
                        {
                            rendererState = renderTrigger.Off;
                            deltaCounter = 0;
                        }
                    }
                    break;
                case renderTrigger.None:
                    break;
            }
        }
        counterRenderer += Time.deltaTime;

        yield return new WaitForSeconds(timePeriod);
        playerRenderer.enabled = true;
        enableBlink = false;

    }

    private enum renderTrigger
    {
        None,
        On,
        Off
    }
    
    renderTrigger rendererState;
    /// <summary>
    /// Each call starts a separate coroutine, so overlapping calls share the same counters.
    /// </summary>
    void BlinkEffect()
    {
        StartCoroutine(RendererEnabled());
    }

    bool playaudioOnce;
    /// <summary>
    /// Target height for AdjustPlayerYPosition.
    /// </summary>
    Vector3 touchPoint;
    float previousYPosition;
}
