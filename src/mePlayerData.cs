using UnityEngine;

public class mePlayerData : MonoBehaviour {

    public meDataSerialization playerData;
    meLevelController levelController;
    public static meGPSController gpsController;

    
    meAdmobController adMobComponent;
    
  
    meRateMeController rateMeController;

    public GoogleAnalyticsV3 googleanalytic;
   



    public static bool isMusicDisabled;
    public static bool isSFXDisabled;

    public static int numberOfLevelsCompletedinCloudData;
    public static int numberofLevelsCompletedinLocalData;

    public static bool comparisonCheckForDataCompleted;
   
    public  int levelNumber;
    public  int subLevelNumber;


    public string presentLevelSelected;

    public static bool startDisplayingAdAfterSwappingScene;

    public static int levelNumberForRateMe;


    // Use this for initialization
    void Awake()
    {
        startDisplayingAdAfterSwappingScene = true;
        gpsController = new meGPSController();
        gpsController.Start();
        levelNumberForRateMe = 0;
    }
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        playerData = new meDataSerialization();
        playerData.Load();
        levelController = (meLevelController)FindObjectOfType(typeof(meLevelController));
        adMobComponent = (meAdmobController)FindObjectOfType(typeof(meAdmobController));
        for (int i = 0; i < 9; i++)
        {
            if (playerData.playerInfo.isLevelLocked[i] != true)
            {
                playerData.playerInfo.levelNumberForRateMe = i;
            }
        }

        playerData.UnlockAllSublevels();
    }

    // Update is called once per frame
    void Update()
    {
        isMusicDisabled = playerData.playerInfo.isMusicDisabled;
        isSFXDisabled = playerData.playerInfo.isSFXDisabled;

        if (gpsController.CheckUserLoggedIn()==true)
        {
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                CheckAchievements();
            }
        }
    }

    public void LoadDataFromCloud()
    {

        if (gpsController.CheckUserLoggedIn() == true)
        {

            Debug.Log("logged in +++++++++++++++*************************");
            gpsController.LoadCloudData(playerData);

        }
        else
        {
            Debug.Log("NOt  logged in ++++++++++++++++++*****************");
        }
    }



    #region AchievementsCheck

    void CheckAchievements()
    {
        if (playerData.playerInfo.isAchievementMasterOfGokulCompleted == false &&
            playerData.playerInfo.isAllFeatherCollectedForLevel[0] == true &&
            playerData.playerInfo.isAllFeatherCollectedForLevel[1] == true &&
            playerData.playerInfo.isAllFeatherCollectedForLevel[2] == true
            )
        {
            playerData.playerInfo.isAchievementMasterOfGokulCompleted = true;
            gpsController.UnlockAchievement(gpsController.achievement_AllFeatherVillage);
        }
        else if (playerData.playerInfo.isAchievementMasterOfVrithawanCompleted == false &&
            playerData.playerInfo.isAllFeatherCollectedForLevel[3] == true &&
            playerData.playerInfo.isAllFeatherCollectedForLevel[4] == true &&
            playerData.playerInfo.isAllFeatherCollectedForLevel[5] == true
            )
        {
            playerData.playerInfo.isAchievementMasterOfVrithawanCompleted = true;
            gpsController.UnlockAchievement(gpsController.achievement_AllFeatherForest);
        } 
        else if (playerData.playerInfo.isAchievementMasterOfMathuraCompleted == false &&
            playerData.playerInfo.isAllFeatherCollectedForLevel[6] == true &&
            playerData.playerInfo.isAllFeatherCollectedForLevel[7] == true &&
            playerData.playerInfo.isAllFeatherCollectedForLevel[8] == true
            )
        {
            playerData.playerInfo.isAchievementMasterOfMathuraCompleted = true;
            gpsController.UnlockAchievement(gpsController.achievement_AllFeatherCity);
        }
         
        CheckEnemiesAchievement();
        CheckGemsAchievement();
        CheckMoralAchievements();

    }

    void CheckGemsAchievement()
    {
        if (playerData.playerInfo.totalGemsCollected >= 800 &&
             playerData.playerInfo.isAchievement1000GemsCompleted == false)
        {
            playerData.playerInfo.isAchievement1000GemsCompleted = true;
            gpsController.UnlockAchievement(gpsController.achievement_Collect800Gems);
        }
        else if (playerData.playerInfo.totalGemsCollected >= 2000 &&
             playerData.playerInfo.isAchievement2500GemsCompleted == false)
        {
            playerData.playerInfo.isAchievement2500GemsCompleted = true;

            gpsController.UnlockAchievement(gpsController.achievement_Collected2000Gems);
        }
        else if (playerData.playerInfo.totalGemsCollected >= 5000 &&
             playerData.playerInfo.isAchievement5000GemsCompleted == false)
        {
            playerData.playerInfo.isAchievement5000GemsCompleted = true;
            gpsController.UnlockAchievement(gpsController.achievement_Collected5000Gems);
        }
    }

    void CheckEnemiesAchievement()
    {
        if (playerData.playerInfo.totalEnemiesKilled >= 15 &&
         playerData.playerInfo.isAchievement50EnemiesCompleted == false)
        {
            playerData.playerInfo.isAchievement50EnemiesCompleted = true;
            gpsController.UnlockAchievement(gpsController.achievement_Killed15Enemies);
        }
        else if (playerData.playerInfo.totalEnemiesKilled >= 40 &&
             playerData.playerInfo.isAchievement125EnemiesCompleted == false)
        {
            playerData.playerInfo.isAchievement125EnemiesCompleted = true;
            gpsController.UnlockAchievement(gpsController.achievement_Killed40Enemies);
        }
        else if (playerData.playerInfo.totalEnemiesKilled >= 90 &&
             playerData.playerInfo.isAchievement300EnemiesCompleted == false)
        {
            playerData.playerInfo.isAchievement300EnemiesCompleted = true;
            gpsController.UnlockAchievement(gpsController.achievement_Killed90Enemies);
        }
    }

    void CheckMoralAchievements()
    {
        if (playerData.playerInfo.totalMoralsCompleted >= 3 &&
             playerData.playerInfo.isAchievement30MoralsCompleted == false)
        {
            playerData.playerInfo.isAchievement30MoralsCompleted = true;
            gpsController.UnlockAchievement(gpsController.achievement_Completed3Morals);
        }
        else if (playerData.playerInfo.totalMoralsCompleted >= 30 &&
             playerData.playerInfo.isAchievement100MoralsCompleted == false)
        {
            playerData.playerInfo.isAchievement100MoralsCompleted = true;
            gpsController.UnlockAchievement(gpsController.achievement_Completed30Morals);
        }
        else if (playerData.playerInfo.totalMoralsCompleted >= 100 &&
             playerData.playerInfo.isAchievement200MoralsCompleted == false)
        {
            playerData.playerInfo.isAchievement200MoralsCompleted = true;
            gpsController.UnlockAchievement(gpsController.achievement_Completed100Morals);
        }
    }

    public void ActivateRateMeAchievement()
    {
        gpsController.UnlockAchievement(gpsController.achievement_RateKrishna);
    }

    public void ActivateFBLikeAchievement()
    {
        gpsController.UnlockAchievement(gpsController.achievement_LikeKrishnaGame);
    }
    public void ActivateMoreFromPritedorAchievement()
    {
        gpsController.UnlockAchievement(gpsController.achievement_MoreFromPritedor);
    }
#endregion

    private void OnApplicationQuit()
    {
        playerData.Save();
    }

    void ClearNotificationBadge()
    {
#if UNITY_IOS
        iPhoneUtils.ClearLocalNotifications();
#endif
    }
    void OnApplicationPause(bool isPause)
    {

        levelController = (meLevelController)FindObjectOfType(typeof(meLevelController));
        if (Application.isLoadingLevel == false)
        {
            if (levelController == null)
            {
                if (isPause)
                {
                    Time.timeScale = 0.0f;
                }
                else
                {
                    Time.timeScale = 1.0f;
                }

            }
            else
            {
                if (isPause)
                {
                    levelController.presentGameState = meGameControllerBase.GameState.PauseLevel;
                }
                else
                {
                    levelController.presentGameState = meGameControllerBase.GameState.PauseLevel;
                }

            }
        }
       
        googleanalytic.StopSession();
    }  


    public void SaveDataToCloud()
    {
         
        if (playerData.playerInfo.isFullVersionUnlocked == false)
        {
                      playerData.playerInfo.isFullVersionUnlocked = false;

        }

        if (Social.localUser.authenticated == true)
        {
            gpsController.SaveDataToCloud(playerData);
        }
    }

    #region Admob Components
    public void GetFullInterstitialAd()
    {
        adMobComponent.GetFullInterstitialAd();
    }

    public void ShowBanner()
    {
        if (playerData.playerInfo.isFullVersionUnlocked == false)
        {
            adMobComponent.ShowBanner();
        }
    }
    public void HideBanner()
    {
        adMobComponent.HideBanner();
    }

    public void ShowFullInterstitialAd()
    {
        adMobComponent.ShowFullInterstitialAd();
    }

    #endregion

    #region GPSComponents
    public void AuthenticateGPSUser()
    {
        gpsController.AuthenticateUserForGPS();
    }
 
    public void CompareAndMergeData()
    {
        if (numberOfLevelsCompletedinCloudData > numberofLevelsCompletedinLocalData)
        {
            gpsController.SyncCloudDataToLocal();
        }
        else if (numberOfLevelsCompletedinCloudData <= numberofLevelsCompletedinLocalData)
        {
            SaveDataToCloud();
        }
    }
   
    #endregion
}
