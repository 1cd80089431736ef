/*
 * When any boss weapon enters this trigger, the weapon is disabled and obstacleToGenerate is
 * activated; later hits activate the same object again.
 */
using UnityEngine;

public class meBossObstacleActivation : MonoBehaviour {

    public GameObject obstacleToGenerate;

    private void OnTriggerEnter(Collider collider)
    {
        meBossWeaponBase weapon = collider.gameObject.GetComponent<meBossWeaponBase>();

        if(weapon != null)
        {
            collider.gameObject.SetActive(false);

            obstacleToGenerate.SetActive(true);
        }
    }
}
