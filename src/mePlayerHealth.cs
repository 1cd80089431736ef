/*
 * Keeps the player's health, starting at 100 and capped at 100, and shows it on this object's
 * renderer as a health bar. Each frame after the level has started, Update adds to the counter and
 * collects one-off changes from the static playerHealthHandler event, dropping every subscriber
 * afterwards. It copies health to the level controller as an int and applies healthDecrementFactor
 * after each waitingPeriod unless the character is Idle. Finally it sets the bar's texture and
 * _Cutoff.
 */
using UnityEngine;

public class mePlayerHealth : MonoBehaviour
{
    public float playerHealth{get;private set;}

	private meLevelController levelController;
	private mePlayerAnimationControl playerAnimatonController;
    public delegate float UpdatePlayerHealthDelegate();
    public static event UpdatePlayerHealthDelegate playerHealthHandler;
	public Texture criticalHealthTexture;
	public Texture normalHealthTexture;
    public bool isPlayerHealthCounterActive;
	public float healthDecrementFactor;
	public float waitingPeriod;
	private float counter;
	private float healthBarPercentage;
	
	void Start ()
    {
		playerHealth = 100f;
		levelController = GameObject.Find("LevelController").GetComponent<meLevelController>() ;
		playerAnimatonController = FindObjectOfType(typeof(mePlayerAnimationControl)) as mePlayerAnimationControl;
	}
	
    //updates player health.
    private void UpdateHealth()
    {
        if (playerHealthHandler !=null)
        {
            // Every subscriber's value is added, kept within 100 like any other change.
            foreach (UpdatePlayerHealthDelegate handler in playerHealthHandler.GetInvocationList())
                UpdatePlayerHealth(handler());
            // Removing the delegate from itself leaves the event null, so each subscription adds
            // its value once and a handler must subscribe again to add more.
            playerHealthHandler-=playerHealthHandler;
        }
        // The cast truncates, so health 42.7 is stored as 42.
        levelController.playerHealth=(int)playerHealth; 
    }
    //to update player health with healthpowerup here.
    public void UpdatePlayerHealth(float factor)
    {
		// There is no lower bound here, so a large negative factor can take health below 0, which
		// Update shows as an empty bar.
		playerHealth +=factor;
        if(playerHealth>=100)
        {
            playerHealth=100;
        }
		factor = 0f ;
    }
	void Update () 
    {
		if ((levelController.presentGameState == meGameControllerBase.GameState.ReadyToStartLevel)||(!levelController.startTheLevel))
        {
			return;
		}
		counter+=Time.deltaTime;
		
		UpdateHealth();
		if (playerAnimatonController.presentState != meBaseCharacterAnimationController.CharacterAnimationStates.Idle)
        { 
		    // healthDecrementFactor is added as it stands, so it lowers health only when negative;
		    // isPlayerHealthCounterActive pauses this drain.
		    if ((counter>waitingPeriod)&&(playerHealth > 0f)&&(!isPlayerHealthCounterActive))
            {
				UpdatePlayerHealth(healthDecrementFactor);
				counter = 0f;
			}
		}
		if (playerHealth <= 0)
        {
			healthBarPercentage = 0.99f;
		}
        else
        {
			// Cutoff is the share of health lost, e.g. health 75 gives 0.25; at 0 or below, 0.99
			// is used instead of 1.
			healthBarPercentage = 1-(playerHealth/100f);
		}
        if (playerHealth <= 20)
        {
			GetComponent<Renderer>().material.mainTexture = criticalHealthTexture;
		}
        else
        {
			GetComponent<Renderer>().material.mainTexture = normalHealthTexture;
		}
		GetComponent<Renderer>().material.SetFloat("_Cutoff",healthBarPercentage);
	}
}
