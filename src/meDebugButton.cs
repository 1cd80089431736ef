using UnityEngine;

public class meDebugButton : MonoBehaviour {

	public AudioClip backGroundMusicClip;
	AudioSource source;
	
	meLoadingScreen loadingScreen;
	static meDebugButton instance;

	void Awake() {
		// The object survives scene loads, so the looping music carries across levels; a copy
		// from a scene loaded again goes before it starts.
		if (instance != null) {
			enabled = false;
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(this);
	}
	void Start () {
		source = gameObject.AddComponent<AudioSource>();
		source.clip = backGroundMusicClip;
		source.volume = 0.3f;
		source.loop = true;
		source.playOnAwake = true;
	}
	
	/// <summary>
	/// A destroyed controller compares equal to null, so after a scene load it is found again.
	/// </summary>
	static meLevelController levelControllerComponentForMusic;
	void Update () {
		if(levelControllerComponentForMusic == null) {
			levelControllerComponentForMusic = FindObjectOfType (typeof(meLevelController)) as meLevelController;
		}
		if(source != null) {
			if(source.isPlaying) {
				if(levelControllerComponentForMusic != null) {
					// Levels 0 through 8 inclusive are silenced by volume 0 and mute, while the
					// clip keeps running.
					if((int)levelControllerComponentForMusic.presentLevel >= 0
						&& (int)levelControllerComponentForMusic.presentLevel <= 8) {
						source.volume = 0.0f;
						source.mute = true;
					}
				}
				else {
					// With no level controller, mute follows mePlayerData.isMusicDisabled.
					if(!mePlayerData.isMusicDisabled) {
						source.mute = false;
					}
					else {
						source.mute = true;
					}
					source.volume = 0.3f;
				}
			}
			else {
				//while music is not playing make the background music volume 0.3 which could be changed later on.
				source.volume = 0.3f;
				if(!mePlayerData.isMusicDisabled) {
					source.Play();
				}
			}
		}
	}
}
