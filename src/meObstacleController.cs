/*
 * Base for obstacles. Start creates a hidden effect instance and a sound instance at the
 * obstacle's position and finds the level controller. Player contact through OnTriggerEnter runs
 * OnDestroy, which plays the sound, shows the effect and deactivates the obstacle.
 */
using UnityEngine;

public class meObstacleController : MonoBehaviour {
	
	public enum obstacleType{
		None,
		CartWheel,
		Cart,
		Thorns,
		Bamboo,
		PoisonPod,
		PoisonFume,
		FireVault,
		
		Carnivorous,
		Mushroom,
		Snake,
		AntHill
	}
	
	public GameObject vfxPrefab;
	protected GameObject obstacleVFX;
	
	public GameObject sfxPrefab;
	public AudioClip obstacleSFX;
	
	AudioSource audioSrc;
	
	protected meLevelController levelController;
	
	public obstacleType presentType;
	
	public int damageRate;
	public float setPlayerSpeedOnCollision;
	public float setPlayerAnimSpeedOnCollision;
	
	// Use this for initialization
	protected virtual void Start () {
		
		// Both prefabs must be set, and the sound prefab needs an AudioSource. The instances have
		// no parent, so they keep playing after the obstacle is hidden.
		obstacleVFX = Instantiate(vfxPrefab);

		obstacleVFX.transform.position = transform.position;
		
		obstacleVFX.SetActive(false);
		
		GameObject sfxInstance = Instantiate(sfxPrefab);
		sfxInstance.transform.position = transform.position;
		
		audioSrc = sfxInstance.GetComponent<AudioSource>();
		audioSrc.volume = 0.7f;
		audioSrc.clip = obstacleSFX;
		
		levelController = FindObjectOfType(typeof(meLevelController)) as meLevelController;
	}
	
	public void OnDestroy(){
		// The sound is checked first because the effect branch deactivates the object. A second
		// call, or Unity's own destroy of an already hidden obstacle, finds activeSelf false and
		// plays nothing.
		if(audioSrc != null && gameObject.activeSelf && !mePlayerData.isSFXDisabled){
			audioSrc.Play();
		}
		
		if(obstacleVFX != null && gameObject.activeSelf){
			obstacleVFX.SetActive(true);
			obstacleVFX.transform.position = transform.position;
			obstacleVFX.transform.GetComponent<ParticleSystem>().Play();

			gameObject.SetActive(false);
		}
	}
	
	protected virtual void OnTriggerEnter(Collider obj){
		mePlayerMovementController playerMovementScript = obj.transform.GetComponent<mePlayerMovementController>();
		
		if(playerMovementScript != null && presentType != obstacleType.PoisonFume){
			
			OnDestroy();
		}
	}
	
	public void PlayTheAudio(){
		
		// Acts on this object's own AudioSource, not on the sound instance created in Start.
		if(!mePlayerData.isSFXDisabled && GetComponent<AudioSource>() != null){
			GetComponent<AudioSource>().volume = 0.6f;
		}
	}
	
	protected virtual void FixedUpdate () {
		
		// This return ends only this method, so overrides that call it keep running after it.
		if(levelController.presentGameState != meGameControllerBase.GameState.StartLevel)	return;
		
	}
}
