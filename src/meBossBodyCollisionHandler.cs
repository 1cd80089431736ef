/*
 * Sits on a boss body collider. A meVFXTranslate projectile entering it puts the linked boss into
 * Hit and disables the projectile. When isVFXEnabled is set, it also replays a single hit effect
 * created at Start.
 */
using UnityEngine;

public class meBossBodyCollisionHandler : MonoBehaviour {

    public meBossBaseController bossController;

    public GameObject bossHitVFX;
    private GameObject bossHitVFXObj;

    private Transform localTransform;

    public float damageRate;

    public bool isVFXEnabled;

    private void Start()
    {
        if (isVFXEnabled)
        {
            // Created once up front and reused for every hit.
            bossHitVFXObj = Instantiate(bossHitVFX);
            bossHitVFXObj.transform.position = transform.position;

            bossHitVFXObj.SetActive(false);
        }
        
        localTransform = transform;
    }

    private float CollisionOnBody()
    {
        return damageRate;
    }

    private void OnTriggerEnter(Collider collider)
    {
        meVFXTranslate bullet = collider.gameObject.GetComponent<meVFXTranslate>();

        if(bullet != null)
        {
            bossController.presentState = meBossBaseController.CombatState.Hit;


            collider.gameObject.SetActive(false);

            if (bossHitVFXObj != null)
            {
                bossHitVFXObj.transform.position = localTransform.position;
                // Each hit places the effect 20 units toward negative z from the body.
                bossHitVFXObj.transform.position += new Vector3(0f, 0f, -20f);
                bossHitVFXObj.SetActive(true);
                bossHitVFXObj.GetComponent<ParticleSystem>().Play();
            }
        }

       
    }
}
