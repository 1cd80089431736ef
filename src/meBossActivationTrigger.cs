/*
 * Sits on a trigger volume along the boss route. When the player enters, it tells the scene's
 * meBossSpawnController which of its two boss copies to show and where, then watches that boss
 * each frame to release the obstacles for the configured boss. OnTriggerEnter sets the spawn
 * controller's activateObstacleBoss and activateAttackBoss flags before calling SpawnBoss, because
 * SpawnBoss reads them to pick the copy. Only obstacle-generating triggers set isActiveTrigger,
 * and that flag gates the per-boss obstacle checks in Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class meBossActivationTrigger : MonoBehaviour {
    public enum SpawnPointType
    {
        None,
        ObstacleGenerate,
        Attacking
    }

    /// <summary>
    /// This enum is separate from meBossSpawnController.TypeOfBoss, so a level has to set both.
    /// </summary>
    public enum TypeOfBoss
    {
        None,
        Boss1To3,
        Boss4,
        Boss5,
        Boss6,
        Boss7,
        Boss8,
        Boss9
    }


    //--------- Variables

    public Transform bossSpawnController;

    private meBossSpawnController spawnController;

    public Transform spawnPoint;

    [HideInInspector]
    public Transform obstacleSpawnPoint;

    [HideInInspector]
    public Transform playerTransform;

    public Transform destinationPoint;

    public SpawnPointType presentSpawnType;

    public TypeOfBoss presentBoss;

    // ------ Important Boss Specific Control-------

    public List<GameObject> madElephantObstacles;

    public GameObject aghasurObstacle;

    public GameObject kaaliaObstacle;

    public GameObject kaansObstacle;

    // ------------------------------------------------
    public bool isActiveTrigger;
    private bool isTriggerOnce;
    //--------- Functions

    void Start()
    {
        // Needs bossSpawnController assigned and a mePlayerController in the scene; if either is
        // missing, these lines throw.
        spawnController = bossSpawnController.GetComponent<meBossSpawnController>();
        playerTransform = (FindObjectOfType(typeof(mePlayerController)) as mePlayerController).transform;
    }

    void Update()
    {
        switch (presentBoss)
        {
            case TypeOfBoss.Boss1To3:
                // When the background boss raises activateObstacle, the obstacle at
                // obstacleSpawnPoint grows and the flag is cleared so this runs once per raise.
                // BossActivationControl then hides whichever copy the flags mark active.
                if (isActiveTrigger && spawnController.bossControllerBackGrd.activateObstacle && obstacleSpawnPoint != null)
                {
                    obstacleSpawnPoint.GetComponent<mePootnaObstacle>().scaleObstacle = true;
                    spawnController.bossControllerBackGrd.activateObstacle = false;
                    spawnController.BossActivationControl();
                }
                else if (spawnController.attackBossInstance.GetComponent<meBossBaseController>().isAttackOneCompleted)
                {
                        // meBossSpawnController.Update checks and clears this same flag, so
                        // whichever Update runs first in a frame is the one that handles it.
                        spawnController.attackBossInstance.GetComponent<meBossBaseController>().isAttackOneCompleted = false;
                        spawnController.BossActivationControl();
                }
                    break;

            case TypeOfBoss.Boss4:
                // now check if any boss is completed the combo attack and activate obstacle generation if so
                if (isActiveTrigger && spawnController.obstacleGenBossInstance.GetComponent<meBossAnimationBase>().isComboActionCompleted)
                {

                    // isComboActionCompleted is not cleared in this branch, so while it stays true
                    // the obstacle is moved to destinationPoint and activated again every frame.
                    aghasurObstacle.transform.position = destinationPoint.position;
                    aghasurObstacle.SetActive(true);


                }
                break;

            case TypeOfBoss.Boss5:
                break;

            case TypeOfBoss.Boss6:
                // now check if any boss is completed the combo attack and activate obstacle generation if so
                if (isActiveTrigger && spawnController.obstacleGenBossInstance.GetComponent<meBossAnimationBase>().isComboActionCompleted)
                {

                    kaaliaObstacle.transform.position = destinationPoint.position;
                    kaaliaObstacle.SetActive(true);


                }
                break;

            case TypeOfBoss.Boss7:

                // now check if any boss is completed the combo attack and activate obstacle generation if so
                if (isActiveTrigger  &&  spawnController.obstacleGenBossInstance.GetComponent<meBossAnimationBase>().isComboActionCompleted)
                {

                    
                    // Null entries in the list are skipped; every other entry must carry a
                    // meMadElephantObstacle component.
                    for(int i=0;i< madElephantObstacles.Count; i++)
                    {
                        if (madElephantObstacles[i] != null)
                        {

                            
                            madElephantObstacles[i].transform.GetComponent<meMadElephantObstacle>().activateObstacle = true;



                        }


                    }

                }
                break;

            case TypeOfBoss.Boss8: break;

            case TypeOfBoss.Boss9:

                // now check if any boss is completed the combo attack and activate obstacle generation if so
                if (isActiveTrigger && spawnController.obstacleGenBossInstance.GetComponent<meBossAnimationBase>().isComboActionCompleted)
                {

                    kaansObstacle.transform.position = destinationPoint.position;
                    kaansObstacle.SetActive(true);

                    // Clearing the flag limits Boss9 to one obstacle placement per completed
                    // combo.
                    spawnController.obstacleGenBossInstance.GetComponent<meBossAnimationBase>().isComboActionCompleted = false;

                }
                break;


        }
    }

    void OnTriggerEnter(Collider collider)
    {
        mePlayerController player = collider.gameObject.GetComponent<mePlayerController>();
        if(player != null)
        {
            if(presentSpawnType == SpawnPointType.ObstacleGenerate)
            {
                // The flags are set first because SpawnBoss reads them to choose the background
                // copy.
                spawnController.activateAttackBoss = false;
                spawnController.activateObstacleBoss = true;
                // targetPoint is assigned even when destinationPoint is null; only a non-null
                // destination switches the boss to Combo.
                spawnController.obstacleGenBossInstance.GetComponent<meBossBaseController>().targetPoint = destinationPoint;
                // with a destination set, the background boss uses its combo to throw the obstacle there
                if (destinationPoint != null)
                {
                    spawnController.obstacleGenBossInstance.transform.GetComponent<meBossBaseController>().presentState = meBossBaseController.CombatState.Combo;
                }
                spawnController.SpawnBoss(spawnPoint.position);
                // Only this branch sets isActiveTrigger, so the checks in Update run only for
                // obstacle triggers.
                isActiveTrigger = true;
            }
            else if(presentSpawnType == SpawnPointType.Attacking)
            {
                spawnController.activateObstacleBoss = false;
                spawnController.activateAttackBoss = true;
                spawnController.SpawnBoss(spawnPoint.position);
                // Set after SpawnBoss, which has already started the delay that later switches the
                // foreground boss to AttackOne after idleWaitTime. The animation component's
                // timeCounter is zeroed here as well.
                spawnController.attackBossInstance.transform.GetComponent<meBossBaseController>().presentState = meBossBaseController.CombatState.Idle;
                spawnController.attackBossInstance.transform.GetComponent<meBossAnimationBase>().timeCounter = 0;
            }
        }
    }

    void CalcPlayerToDestDistance()
    {
    }
}
