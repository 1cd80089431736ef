/*
 * Base behaviour for a boss projectile that is switched off rather than destroyed. It counts its
 * lifetime only while the level is in StartLevel or BossFight, and mutes any AudioSource
 * otherwise. It disables itself after lifeSpan seconds or when it touches the player or a
 * meSurface. timeCounter is reset on every disable, so a reactivated object starts a fresh
 * lifetime.
 */
using UnityEngine;

public class meBossWeaponBase : MonoBehaviour {

    // variables
    private Transform projectileTransform;

    public ParticleSystem vfxPrefab;

    private ParticleSystem vfxObject;

    private meLevelController levelController;

    public float damageRate;
    public Vector3 direction;
    public float speed;
    public float lifeSpan = 6.0f;
    private float timeCounter;
    protected virtual void Start()
    {
        if (vfxPrefab != null)
        {
            vfxObject = Instantiate(vfxPrefab);
        }

        levelController = FindObjectOfType(typeof(meLevelController)) as meLevelController;
    }
    // Functions
    protected virtual void Update()
    {

        // Outside these two states the lifetime clock is frozen and the sound muted, so the
        // projectile neither ages nor is heard.
        if (levelController.presentGameState != meGameControllerBase.GameState.StartLevel && levelController.presentGameState != meGameControllerBase.GameState.BossFight)
        {
            if (GetComponent<AudioSource>() != null)
            {
                GetComponent<AudioSource>().mute = true;
            }

            return;
        }

        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().mute = false;
        }


        // With the default of 6, the object disables on the first frame after its accumulated
        // deltaTime reaches 6 seconds.
        if (timeCounter < lifeSpan)
        {
            timeCounter += Time.deltaTime;
        }
        else {
            gameObject.SetActive(false);
            timeCounter = 0;
        }
    }

    protected virtual void OnTriggerEnter(Collider collider)
    {
        mePlayerController player = collider.gameObject.GetComponent<mePlayerController>();

        meSurface surface = collider.gameObject.GetComponent<meSurface>();

        if (player != null || surface != null)
        {
            // The effect exists only if vfxPrefab was set. That single instance is moved to the
            // touched object's position and replayed, so a new hit restarts it.
            if (vfxObject != null)
            {
                vfxObject.transform.position = collider.gameObject.transform.position;

                vfxObject.Play();
            }

                gameObject.SetActive(false);
                timeCounter = 0;
        }

    }
}
