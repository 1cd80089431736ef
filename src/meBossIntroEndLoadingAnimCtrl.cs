/*
 * Adds a non-autoplaying audio source for the boss death clip; for any type other than Intro it
 * plays that clip unless SFX is disabled, jumps the animator halfway through its state, then sets
 * Die.
 */
using UnityEngine;

public class meBossIntroEndLoadingAnimCtrl : MonoBehaviour
{
    private Animator anim;
    public AudioClip bossDeathSFX;
    public AnimTpye presentType;

    public enum AnimTpye{
        None = 0,
        Intro = 1,
        End = 2,
    }

    void Awake()
    {
        anim = GetComponent<Animator>();   
    }

    void Start()
    {

        gameObject.AddComponent<AudioSource>();
        GetComponent<AudioSource>().clip = bossDeathSFX;
        GetComponent<AudioSource>().playOnAwake = false;

        if(presentType == AnimTpye.Intro)
        {
         // Intro leaves the clip unplayed and the animator untouched.
         return;
        }
        else
        {
            if (!mePlayerData.isSFXDisabled)
            {
                GetComponent<AudioSource>().Play();
            }
            anim.ForceStateNormalizedTime(0.5f);
            anim.SetBool("Die",true);
        }
    }
}
