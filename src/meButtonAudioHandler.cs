using UnityEngine;

/// <summary>
/// Plays the menu click. It is kept across scene loads, so the in-level buttons find it too.
/// </summary>
public class meButtonAudioHandler : MonoBehaviour {
	public AudioClip buttonClip;
	AudioSource source;

	void Awake() {
		DontDestroyOnLoad(gameObject);
		source = gameObject.AddComponent<AudioSource>();
		source.playOnAwake = false;
	}

	/// <summary>
	/// Silent while sound effects are switched off in the options.
	/// </summary>
	public void PlayButtonSound() {
		if (!mePlayerData.isSFXDisabled) {
			source.clip = buttonClip;
			source.Play();
		}
	}
}
