using UnityEngine;

/// <summary>
/// Keeps one handler of this trigger on a static event while a stone is inside it, and drops it
/// when the stone leaves or the trigger is destroyed.
/// </summary>
public class meProjectileDetectionTrigger_ForEnemy : MonoBehaviour {

    //----------------------------------------------------------
    // Check of projectile incoming or not
    //----------------------------------------------------------

    bool IncomingProjectile() {
        return true;
    }
    
    bool ProjectileExit() {
      
        return false;
    }

    void OnTriggerEnter(Collider collider) {

        meProjectileStone stone         =   collider.gameObject.GetComponent<meProjectileStone>();
        if (stone != null) {
            meBossAIController.ProjectileDetectionHandler -= IncomingProjectile;
            meBossAIController.ProjectileDetectionHandler += IncomingProjectile;           
        }
    }

    void OnTriggerExit(Collider collider) {
        meProjectileStone stone = collider.gameObject.GetComponent<meProjectileStone>();
        if (stone != null) {
            meBossAIController.ProjectileDetectionHandler -= IncomingProjectile;
        }
    }

    void OnDestroy() {
        meBossAIController.ProjectileDetectionHandler -= IncomingProjectile;
    }
}
