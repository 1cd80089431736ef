/*
 * Fire spawns a copy of the typeOfProjectile prefab at this object's position with no rotation,
 * and does nothing if no prefab is set. direction and speedOfProjectile drive the movement in
 * meProjectileStone.
 */
using UnityEngine;

public class meProjectile : MonoBehaviour {
    public GameObject typeOfProjectile;
    public Vector3 direction;
    public float speedOfProjectile;

    public virtual void Start() {
        if (typeOfProjectile == null)
            Debug.Log("Projectile not initialised");
    }

    public virtual void Fire() {
        if(typeOfProjectile != null) {
            GameObject projectile = Instantiate(typeOfProjectile);
            projectile.transform.position       = transform.position;
            projectile.transform.rotation       = Quaternion.identity;
        }
    }

    public virtual void Update() {
        
    }
}
