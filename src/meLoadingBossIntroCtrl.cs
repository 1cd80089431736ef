/*
 * Shows the boss picture for the level being entered or just finished. When its continue button is
 * pressed, it sends the player on to the first sub-level of the next level through the loading
 * scene. listOfBosses is indexed by level number, so its order must follow the level enum.
 */
using UnityEngine;
using System.Collections.Generic;

public class meLoadingBossIntroCtrl : MonoBehaviour
{
    public List<GameObject> listOfBosses;
    private meLevelController levelController;
    public GameObject continueButton;
    private mePlayerData playerProfileData;

    void Awake()
    {
        levelController = (meLevelController) FindObjectOfType (typeof (meLevelController));
    }
	// Use this for initialization
	void Start ()
	{
        if (meLoadingScreen.isTransitionFromLoadingScreen)
        {
            // Coming through the loading screen, a boss is only shown for sub-level 3.
            if (meLoadingController.subLevelNumberTobeLoaded == 3)
            {
                listOfBosses[meLoadingController.levelNumberTobeLoaded].SetActive(true);
            }
        }
        else if (levelController != null)
        {
            listOfBosses[(int) levelController.presentLevel].SetActive(true);
        }

        playerProfileData = (mePlayerData)FindObjectOfType(typeof(mePlayerData));
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (continueButton != null && levelController != null)
	    {
	        if (continueButton.GetComponent<meButtonHandler>().PressButton())
	        {
                if (levelController.presentLevel != meGameControllerBase.GameLevels.EndofKingKaans)
                {
                    // Example: finishing level 2 sets level 3, sub-level 0 and scene "<level 3
                    // name>_1" for the loading scene to open.
                    meLoadingController.levelNumberTobeLoaded = ((int)levelController.presentLevel) + 1;
                    meLoadingController.subLevelNumberTobeLoaded = 0;
                    meLoadingController.levelTobeLoaded =
                        ((meGameControllerBase.GameLevels) (((int) levelController.presentLevel) + 1)) + "_" + (1);
                    if (playerProfileData != null)
                    {
                        playerProfileData.levelNumber = ((int)levelController.presentLevel) + 1;
                        playerProfileData.subLevelNumber = 0;
                    }
                    meLoadingController.LoadLevel();

                }
                else
                {
                    // The last level leads back to the main menu instead.
                    Application.LoadLevel("MainMenu");
                }
	        }
	    }
	}
}
