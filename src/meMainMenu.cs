/*
 * Sets up the main menu when it starts. It shows an ad unless the full version is unlocked, and
 * shows the rate-me window once the chosen level's sub-level 3 is completed and rating is not yet
 * done. It also counts visits and starts the analytics session and screen log.
 */
using UnityEngine;
using System.Collections;

public class meMainMenu : MonoBehaviour
{
    private mePlayerData playerDataController;

    public meRateMeController rateMeController;
    public static bool unLockAllLevls;
	void Start ()
    {
	    playerDataController = FindObjectOfType(typeof (mePlayerData)) as mePlayerData;
        if (!playerDataController.playerData.playerInfo.isFullVersionUnlocked)
        {
            Debug.Log("show ad 3");
            playerDataController.ShowFullInterstitialAd();
        }

        if (!playerDataController.playerData.playerInfo.isRateMeCompleted && playerDataController.playerData.playerInfo.isSubLevelCompleted[playerDataController.playerData.playerInfo.levelNumberForRateMe, 3])
        {
            if (rateMeController != null)
            {
                rateMeController.EnableRateMeWindow();
            }
        }
         
        mePlayerData.startDisplayingAdAfterSwappingScene = true;

        // Visits are only counted once sub-level [0,1] is unlocked.
        if(!playerDataController.playerData.playerInfo.isSubLevelLocked[0,1])
	    {
            playerDataController.playerData.playerInfo.numberOfTimesMainMenuInvoked ++;
	    }

	    playerDataController.googleanalytic.StartSession();

		playerDataController.googleanalytic.LogScreen("Main Menu");

        StartCoroutine(RepeatMessage(2, 1, "Hello!"));

	}	

     /// <summary>
     /// Adds up scaled frame time, so with count 2 and frequency 1 it ends after about two seconds
     /// of game time.
     /// </summary>
     IEnumerator RepeatMessage(int count, float frequency, string message)
     {		
		int i = 0;
         while (i < count) {
             float timer = 0.0f;
             while(timer < frequency) {
                 yield return null;
                 timer += Time.deltaTime;
             }
             i++;
         }
     }
}
