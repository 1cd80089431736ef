/*
 * A stone that flies along direction at speedOfProjectile units per second and destroys itself
 * after lifeSpan seconds. Hitting an enemy or a moral object disables its collider and hides its
 * effect, so each stone registers one hit. A moral hit also lowers the boss spawner's count of
 * morals to collect. The player and the enemy detection triggers are passed through.
 */
using UnityEngine;

public class meProjectileStone : meProjectile {
    Transform               projectileTransform;
    meBossSpawnController   bossSpawnController;
    public ParticleSystem   projectileVFX;

    public float            lifeSpan            = 1f;
    float                   timeSinceActive;

    public void Awake() {
        if (mePlayerData.isSFXDisabled)
            GetComponent<AudioSource>().mute = true;
    }

    public override void Start() {
        base.Start();
        projectileTransform = transform;
        
        bossSpawnController =   FindObjectOfType(typeof(meBossSpawnController)) as meBossSpawnController;
    }
     
    public override void Update() {
        base.Update();
        projectileTransform.position    +=      direction   *   speedOfProjectile       *       Time.deltaTime;
        timeSinceActive                 +=      Time.deltaTime;
        // A speed of 20 with a lifeSpan of 1 gives a flight of about 20 units before Destroy.
        if(timeSinceActive >  lifeSpan)
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider collider) {
         meEnemyController enemy        =   collider.gameObject.GetComponent<meEnemyController>();
        meMoralController moralObject   =   collider.gameObject.GetComponent<meMoralController>();
         if (collider.gameObject.GetComponent<mePlayerController>() != null || collider.gameObject.GetComponent<meProjectileDetectionTrigger_ForEnemy>() != null) { 
         
         }
         else if (enemy != null || moralObject != null) {
             if (moralObject != null) {
                 if (bossSpawnController != null)
                    bossSpawnController.numberOfMoralsTobeCollected--;
                 GetComponent<Collider>().enabled = false;
                 projectileVFX.gameObject.SetActive(false);
             }
             else {
                 GetComponent<Collider>().enabled = false;
                 projectileVFX.gameObject.SetActive(false);
             }
         }
    }
}
