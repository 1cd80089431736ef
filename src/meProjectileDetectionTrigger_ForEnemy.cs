using UnityEngine;

/// <summary>
/// Adds a handler to a static event on each enter and exit and never removes one, so the handler
/// list grows every time a stone passes.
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
            meBossAIController.ProjectileDetectionHandler += IncomingProjectile;           
        }
    }

    void OnTriggerExit(Collider collider) {
        meProjectileStone stone = collider.gameObject.GetComponent<meProjectileStone>();
        if (stone != null) {
            meBossAIController.ProjectileDetectionHandler += ProjectileExit;
        }
    }
}
