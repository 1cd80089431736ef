/*
 * Builds the two boss copies used in a boss fight and switches between them. Start loads a prefab
 * from Resources named after the current level and instantiates it twice: a background copy that
 * generates obstacles and a foreground copy that attacks. It scales and hides both, then applies
 * each boss's rotations and starting CombatStates. Activation triggers later call SpawnBoss and
 * BossActivationControl, which read the activateObstacleBoss and activateAttackBoss flags to
 * decide which copy to show or hide, so those flags must be set before the calls.
 * numberOfMoralsTobeCollected is the count that meBossBaseController turns into boss health.
 */
using UnityEngine;

public class meBossSpawnController : MonoBehaviour {

    /// <summary>
    /// Separate from meBossActivationTrigger.TypeOfBoss; here bosses 5 and 6 share a single value.
    /// </summary>
    public enum TypeOfBoss
    {
        None,
        Boss1To3,
        Boss4,
        Boss5And6,
        Boss7,
        Boss8,
        Boss9
    }


    //-----------Variables
    public TypeOfBoss presentBoss;

    public int numberOfMoralsTobeCollected;

  
    // Global bosses for specific spawn on activation points
    [HideInInspector]
    public GameObject obstacleGenBossInstance;
    [HideInInspector]
    public GameObject attackBossInstance;

    // check for specific situation outside the game
    public bool activateObstacleBoss;
    public bool activateAttackBoss;

    private meLevelController levelController;

    // components of specific Bosses
    [HideInInspector]
    public meBossBaseController bossControllerBackGrd;
    [HideInInspector]
    public meBossBaseController bossControllerForeGrd;


    // controllers specific to camera and animations of bosses
    private meCameraController mainCameraController;
    private meBossAnimationBase bossAnimControllerForeGrd;

    public Transform bossIntroEndTransform;


    // configuration Variables
    public float scaleBkgdBoss;
    public float scaleForegdBoss;

    public int indexSpawnPoint;

    public float idleWaitTime;

    public static bool isBossCutSceneFinished;
    // ----------------------------------

    void Start()
    {
        levelController = GameObject.Find("LevelController").GetComponent<meLevelController>();
        // The level enum's name is used as the Resources path, so a prefab with exactly that name
        // has to exist under a Resources folder.
        string levelState = levelController.presentLevel.ToString();

        if (levelController.presentGameState == meGameControllerBase.GameState.BossFight)
        {

            // Resources.Load returns null when no asset matches, and Instantiate then throws.
            GameObject obj = Resources.Load(levelState) as GameObject; // instantiate dummy bosses

            obstacleGenBossInstance = Instantiate(obj); // background dummy boss

            Vector3 scale;

            scale = obstacleGenBossInstance.transform.localScale;

            // set scale of the background boss
            obstacleGenBossInstance.transform.localScale = new Vector3(scale.x * scaleBkgdBoss, scale.y * scaleBkgdBoss, scale.z * scaleBkgdBoss);

            // Only the background copy is moved to layer 0, along with its children.
            ChangeBossLayer(obstacleGenBossInstance); // change layer to nullify camera intersection


            bossControllerBackGrd = obstacleGenBossInstance.GetComponent<meBossBaseController>();



            attackBossInstance = Instantiate(obj);  // foreground dummy boss

            scale = attackBossInstance.transform.localScale;

            // set scale of the foreground boss
            attackBossInstance.transform.localScale = new Vector3(scale.x * scaleForegdBoss, scale.y * scaleForegdBoss, scale.z * scaleForegdBoss);


            bossControllerForeGrd = attackBossInstance.GetComponent<meBossBaseController>();

            // The foreground copy starts with translation enabled; the Boss4 and Boss5And6 cases
            // turn it off below.
            bossControllerForeGrd.isTranslationEnabled = true;

            bossAnimControllerForeGrd = attackBossInstance.GetComponent<meBossAnimationBase>();

            // de-activate both initially, later spawn points will activate respective boss based on the trigger point
            obstacleGenBossInstance.SetActive(false);
            attackBossInstance.SetActive(false);


        }

        // This switch runs in any game state, but it uses the instances, so it needs Start to have
        // taken the BossFight branch above; the None case changes nothing.
        switch (presentBoss)
        {
            case TypeOfBoss.Boss1To3:

                obstacleGenBossInstance.transform.localRotation = new Quaternion(0, 180, 0, 0);
                obstacleGenBossInstance.transform.GetComponent<meBossBaseController>().presentState = meBossBaseController.CombatState.Idle;
                attackBossInstance.transform.GetComponent<meBossBaseController>().presentState = meBossBaseController.CombatState.Idle;





                break;

            case TypeOfBoss.Boss4:

                attackBossInstance.transform.localRotation = new Quaternion(0, -180, 0, 0);

                attackBossInstance.transform.GetComponent<meBossBaseController>().isTranslationEnabled = false;

                obstacleGenBossInstance.transform.GetComponent<meBossBaseController>().presentState = meBossBaseController.CombatState.Idle;
                attackBossInstance.transform.GetComponent<meBossBaseController>().presentState = meBossBaseController.CombatState.Idle;




                break;

            case TypeOfBoss.Boss5And6:

                obstacleGenBossInstance.transform.GetComponent<meBossBaseController>().isTranslationEnabled = true;
                
                // Rotate adds 180 degrees about Y to the current rotation, whereas the other cases
                // assign localRotation outright.
                attackBossInstance.transform.Rotate(new Vector3(0f, -180f, 0f));

                obstacleGenBossInstance.transform.Rotate(new Vector3(0f, -180f, 0f));


                attackBossInstance.transform.GetComponent<meBossBaseController>().isTranslationEnabled = false;



                // Both copies begin in Combo for these bosses.
                obstacleGenBossInstance.transform.GetComponent<meBossBaseController>().presentState = meBossBaseController.CombatState.Combo;
                attackBossInstance.transform.GetComponent<meBossBaseController>().presentState = meBossBaseController.CombatState.Combo;



                break;

            case TypeOfBoss.Boss7:
                // Only the background copy is configured here; the foreground copy keeps the
                // values set above.
                obstacleGenBossInstance.transform.localRotation = new Quaternion(0, 180, 0, 0);

                obstacleGenBossInstance.transform.GetComponent<meBossBaseController>().isTranslationEnabled = true;
                obstacleGenBossInstance.transform.GetComponent<meBossBaseController>().presentState = meBossBaseController.CombatState.Combo;
                break;

            case TypeOfBoss.Boss8:
                obstacleGenBossInstance.transform.localRotation = new Quaternion(0, 180, 0, 0);

                obstacleGenBossInstance.transform.GetComponent<meBossBaseController>().presentState = meBossBaseController.CombatState.AttackOne;
                attackBossInstance.transform.GetComponent<meBossBaseController>().presentState = meBossBaseController.CombatState.AttackOne;

                break;

            case TypeOfBoss.Boss9:

                obstacleGenBossInstance.transform.localRotation = new Quaternion(0, 180, 0, 0);
                attackBossInstance.transform.localRotation = new Quaternion(0, 180, 0, 0);

                obstacleGenBossInstance.transform.GetComponent<meBossBaseController>().presentState = meBossBaseController.CombatState.Combo;
                attackBossInstance.transform.GetComponent<meBossBaseController>().presentState = meBossBaseController.CombatState.AttackOne;
                break;
        }



    }

    // change the layer of the boss to nullify camera intersection
    private void ChangeBossLayer(GameObject obj)
    {
        // Includes the root itself; inactive children are skipped by this overload.
        Transform[] trans = obj.GetComponentsInChildren<Transform>();

        foreach (Transform t in trans)
            t.gameObject.layer = 0;
    }

    void Update()
    {
        // Polled every frame, and clearing the flag makes each completed attack trigger
        // BossActivationControl once. meBossActivationTrigger checks the same flag for Boss1To3.
        // This also needs attackBossInstance to exist.
        if (attackBossInstance.GetComponent<meBossBaseController>().isAttackOneCompleted)
        {
            attackBossInstance.GetComponent<meBossBaseController>().isAttackOneCompleted = false;
            BossActivationControl();
        }
    }

    /// <summary>
    /// Hides the copy the flags mark active and clears the other flag, while the active flag itself
    /// stays set. If both flags are set, the obstacle copy takes precedence.
    /// </summary>
    public void BossActivationControl()
    {
        if (activateObstacleBoss)
        {
            obstacleGenBossInstance.SetActive(false);

            activateAttackBoss = false;
        }
        else if (activateAttackBoss)
        {
            attackBossInstance.SetActive(false);

            activateObstacleBoss = false;


        }
    }

    public void SpawnBoss(Vector3 position)
    {
        if (activateObstacleBoss)
        {
            bossControllerBackGrd.attackOnce = false;

            // Only one copy is visible at a time: spawning either one hides the other.
            attackBossInstance.SetActive(false);

            obstacleGenBossInstance.transform.position = position;

            obstacleGenBossInstance.SetActive(true);
        }
        else if (activateAttackBoss)
        {
            // Started on this controller, so the delay runs independently of the boss object.
            // After idleWaitTime it switches the foreground boss to AttackOne, which overrides the
            // Idle set by the trigger.
            StartCoroutine(bossAnimControllerForeGrd.RevertToAttackState(idleWaitTime, meBossBaseController.CombatState.AttackOne));

            // Clears the background boss's obstacle request so meBossActivationTrigger doesn't act
            // on it while that copy is hidden.
            obstacleGenBossInstance.GetComponent<meBossBaseController>().activateObstacle = false;

            obstacleGenBossInstance.SetActive(false);

            attackBossInstance.transform.position = position;

            attackBossInstance.SetActive(true);
        }
    }
}
