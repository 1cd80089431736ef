/*
 * Holds the shared state and rules for a boss. Its current CombatState is read by the animation
 * and AI components, and its health is computed from how many morals remain in
 * meBossSpawnController. A firing test compares how long the player and the projectile each take
 * to reach targetPoint. Health is recomputed only while the boss renderer is visible; when it
 * reaches zero, the level controller switches to EndLevel and the boss death is flagged.
 */
using UnityEngine;

public class meBossBaseController : MonoBehaviour
{
    public enum CombatState
    {
        None,
        Idle,
        AttackOne,
        Combo,
        Hit,
        Die
    }

    public enum AttackType
    {
        None,
        Normal,
        Combo
    }

    public enum BossDifficultyType
    {
        None,
        Easy,
        Medium,
        Hard
    }


    public delegate float HitPositionDelegate();
    /// <summary>
    /// Static, so one subscriber list serves every boss; meBossHeadCollisionHandler adds to it.
    /// </summary>
    public static event HitPositionDelegate hitPositionHandler;

    protected Transform bossTransform;
    protected Transform playerTransform;

    protected meBossAnimationBase animationController;
    protected meBossAIController bossAIController;

    private meBossSpawnController bossSpawnController;
    protected meLevelController levelController;

    public Transform rootTransform;

    private meBossHealthController bossHudController;

    public ParticleSystem bossVFXPrefab;
    private ParticleSystem bossVFXParticleSystem;

    public SkinnedMeshRenderer objRenderer;

    [HideInInspector]
    public Transform targetPoint;

    protected GameObject primaryThrowObject;
    protected GameObject secondaryThrowObject;

    public bool activateObstacle;

    public bool isAttackOneCompleted;

    public bool attackOnce;

    public bool isTranslationEnabled;

    public CombatState presentState;


    [HideInInspector]
    public AttackType presentFire;

    [HideInInspector]
    public BossDifficultyType presentBossType;



    public int hitCount;

    public float health;
    [HideInInspector]
    public float timeTakenToDestination;

    protected float playerTimeToTarget;

    private int maxMoralTobeCollected;
    // Use this for initialization
    protected virtual void Awake()
    {
        health = 100;
        // Calling Start from Awake sets the references early, but Unity still calls Start itself
        // later, so everything in Start, including the VFX instantiation, runs twice per boss.
        Start();
    }

    protected virtual void Start()
    {
        bossTransform = transform;
        // Needs a scene object named exactly krishna; if none exists, Find returns null and this
        // line throws.
        playerTransform = GameObject.Find("krishna").transform;

        animationController = GetComponent<meBossAnimationBase>();
        bossAIController = GetComponent<meBossAIController>();

        Vector3 vfxOffset = new Vector3(1, 5, -4);

        bossVFXParticleSystem = Instantiate(bossVFXPrefab, rootTransform.position + vfxOffset, rootTransform.localRotation) as ParticleSystem;
        bossVFXParticleSystem.Stop();

        hitCount = 0;
        bossHudController = FindObjectOfType(typeof(meBossHealthController)) as meBossHealthController;

        bossSpawnController = FindObjectOfType(typeof(meBossSpawnController)) as meBossSpawnController;

        // Snapshot of the starting total, which HealthUpdate measures progress against.
        maxMoralTobeCollected = bossSpawnController.numberOfMoralsTobeCollected;

        levelController = FindObjectOfType(typeof(meLevelController)) as meLevelController;
    }

    

    protected virtual void HealthUpdate()
    {
        
        
        // Example: with a max of 5 and 3 left, health = 100 - (100/5)*(5-3) = 60, and at 0 left it
        // is 0. Until the first moral is collected, health stays at the 100 set in Awake.
        if (bossSpawnController.numberOfMoralsTobeCollected < maxMoralTobeCollected)
        {

            health = 100 - ((100f / maxMoralTobeCollected ) *(maxMoralTobeCollected - bossSpawnController.numberOfMoralsTobeCollected));
            bossHudController.UpdateEnemyHealth(health);
        }
        if (health <= 0)
        {
            levelController.presentGameState = meGameControllerBase.GameState.EndLevel;
            levelController.activateBossDeath = true;
        }
    }

    public virtual bool TriggerToFire()
    {
        // Compares the seconds the player needs to reach targetPoint with the seconds the primary
        // projectile needs from the boss. Example: a player 30 units away at speed 10 needs 3 s
        // and a projectile 40 units away at speed 20 needs 2 s, so this returns false. It becomes
        // true once the player is 20 units away. targetPoint and primaryThrowObject must be set
        // before calling.
        playerTimeToTarget = (targetPoint.position - playerTransform.position).magnitude / playerTransform.GetComponent<mePlayerMovementController>().targetSpeed;

        float fireTimeNeeded = (targetPoint.position - bossTransform.position).magnitude / primaryThrowObject.GetComponent<meBossWeaponBase>().speed;

        if (playerTimeToTarget <= fireTimeNeeded)
        {
            return true;
        }
        return false;
    }


    public virtual void Attack(AttackType typeOfAttack)
    {
       
    }




    protected virtual void Update()
    {
        // A boss that isn't visible skips health updates and the end-of-level check.
        if(!objRenderer.isVisible)
        {
            return;
        }

        HealthUpdate();
    }

   

    protected virtual void OnTriggerEnter(Collider collider)
    {
        meProjectileStone stone = collider.gameObject.GetComponent<meProjectileStone>();

        if(stone != null)
        {
            // A stone hit disables the whole boss object, which also stops its Update.
            gameObject.SetActive(false);
        }
    }
}
