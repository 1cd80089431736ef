/*
 * Switches this object's AudioSource between silent and playing at volume 0.4, honouring the
 * global SFX-disabled flag.
 */
using UnityEngine;

public class mePlayerRunningSFX : MonoBehaviour {
     
    public void MuteRunningSFX() {
        GetComponent<AudioSource>().mute = true;
        GetComponent<AudioSource>().volume = 0;
    }

    public void PlayRunningSFX() {
        if(mePlayerData.isSFXDisabled) {
            GetComponent<AudioSource>().mute = true;
            return;
        }

        // The volume is restored here because MuteRunningSFX set it to 0.
        GetComponent<AudioSource>().volume = 0.4f;    
        GetComponent<AudioSource>().mute   = false;
    }
}
