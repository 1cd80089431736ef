/*
 * Plays player sound effects through one AudioSource added at Start, and does nothing while
 * mePlayerData.isSFXDisabled is set. Pickups step through collectableAudioClips as a chain,
 * restarting at clip 0 after the last clip or a pause of maxTimePeriod. Other effects select a
 * clip list by TypeOfSFX and cycle through it, sharing the same counter.
 */
using UnityEngine;
using System.Collections.Generic;
public class mePlayerAudioController : MonoBehaviour {

    #region Player SFX Lists
    public List<AudioClip> collectableAudioClips;
    public List<AudioClip> hitAudioClips;
    public List<AudioClip> jumpAudioClips;
    #endregion

    AudioSource audioSrc;
    List<AudioClip> bufferAudioClips;

    #region Leg Movement Player SFX List
    public List<AudioClip> landingSFX;
    public List<AudioClip> tiredSFX;
    public List<AudioClip> fallSFX;
    public List<AudioClip> slidingSFX;
    #endregion
    int counter;
    int lastCounterValue;
    public float maxTimePeriod;
    float timeElapsed;
    
    public enum TypeOfSFX
    {
        None,
        Jump,
        Hit,
        Land,
        Tired,
        Fall, 
        Sliding,
        Run
    }
    public TypeOfSFX presentSFX;

    void Start()
    {
        audioSrc = gameObject.AddComponent<AudioSource>();
        audioSrc.playOnAwake = false;
        audioSrc.volume = 0.75f;
    }
    void LateUpdate()
    {
        // timeElapsed measures the gap between pickups, also after the chain restarted at clip 0.
        timeElapsed += Time.deltaTime;
	}

    
    public void PlayCollectableSFX()
    {
        if (mePlayerData.isSFXDisabled)
            return;

        // With 3 clips and maxTimePeriod 0.5, pickups 0.2 s apart play clips 1, 2, then 0, because
        // counter reaches Count-1.
        if (counter < collectableAudioClips.Count-1 && timeElapsed < maxTimePeriod)
        {
          
            counter++;
            timeElapsed = 0;
        }
        else
        {
            counter = 0;
            timeElapsed = 0;
        }

        audioSrc.clip = collectableAudioClips[counter];
        audioSrc.Play();
    }

    void PlayTheSFX()
    {
        // counter continues from whatever the previous call left, and an empty list makes index 0
        // out of range.
        if (counter < bufferAudioClips.Count-1)
        {
            counter++;
        }
        else
        {
            counter = 0;
        }

        audioSrc.clip = bufferAudioClips[counter];
        // A new clip starts only when nothing is playing, so calls made every frame don't restart
        // the sound.
        if (!audioSrc.isPlaying)
        {
            audioSrc.Play();
        }
        
    }
    public void TypeOfSFXTobePlayer(TypeOfSFX presentType)
    {
        if (mePlayerData.isSFXDisabled)
            return;

        switch (presentType)
        {
            case TypeOfSFX.Hit:
                bufferAudioClips = hitAudioClips;
                break;
            case TypeOfSFX.Jump:
                bufferAudioClips = jumpAudioClips;
                break;
            case TypeOfSFX.Land:
                bufferAudioClips = landingSFX;
                break;
            case TypeOfSFX.Tired:
                bufferAudioClips = tiredSFX;
                break;
            case TypeOfSFX.Fall:
                bufferAudioClips = fallSFX;
                break;
            case TypeOfSFX.Sliding:
                bufferAudioClips = slidingSFX;
                break;
            // Run leaves bufferAudioClips as it was, so the previously chosen list is used again.
            case TypeOfSFX.Run:
             
                break;
        }
        PlayTheSFX();
    }
}
