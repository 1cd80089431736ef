/*
 * Every stone that enters the head adds CollisionOnHead to the static hit-position event again, so
 * repeated hits add duplicate subscriptions, each returning damageRate.
 */
using UnityEngine;

public class meBossHeadCollisionHandler : MonoBehaviour {

    public float damageRate;

    private float CollisionOnHead()
    {
        return damageRate;
    }

    private void OnTriggerEnter(Collider collider)
    {
        meProjectileStone bullet = collider.gameObject.GetComponent<meProjectileStone>();

        if(bullet != null)
        {
            meBossBaseController.hitPositionHandler += CollisionOnHead;
        }

        
    }
}
