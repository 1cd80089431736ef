/*
 * Runs the loading scene: Awake copies the level numbers from meLoadingController, Start loads the
 * stored scene, and Update replaces the loading text with the continue button once no load is in
 * progress. On the normal path it also shows an interstitial ad to players without the full
 * version. It also sets the static flag that the boss intro reads.
 */
using UnityEngine;

public class meLoadingScreen : MonoBehaviour {
    public GameObject continueButton;
    public AudioListener audioListenerObj;

    public GameObject loadingText;

    public TextMesh loadTypeDescription;
    public GameObject genericLoading;

    public GameObject introBossLoading;
    public GameObject descriptiveLoading;
    public GameObject defaultBackground;

    private static GameObject instance;
    private mePlayerData playerDataController;
    public static bool isTransitionFromLoadingScreen;
    public static bool isGameRestarted;
    private int levelNumber;
    private int subLevelNumber;
	void Awake ()
	{
        
	    playerDataController = FindObjectOfType(typeof(mePlayerData)) as mePlayerData;

	    if (isGameRestarted)
	    {
            continueButton.SetActive(false);
            levelNumber = meLoadingController.levelNumberTobeLoaded;
            subLevelNumber = meLoadingController.subLevelNumberTobeLoaded;
	        // The flag is cleared so the next visit takes the normal path.
	        isGameRestarted = false;
	    }
        else
	    {
            // The first loading screen on the way to a level, rather than home (-1), is kept
            // across the next scene load and stored as the single instance.
            if (instance == null && meLoadingController.subLevelNumberTobeLoaded!= -1)
            {
                DontDestroyOnLoad(gameObject);
                instance = gameObject;
            }
            continueButton.SetActive(false);
            if (!playerDataController.playerData.playerInfo.isFullVersionUnlocked)
            {
                Debug.Log("show ad 2");
                playerDataController.ShowFullInterstitialAd();
            }
            isTransitionFromLoadingScreen = true;
            levelNumber = meLoadingController.levelNumberTobeLoaded;
            subLevelNumber = meLoadingController.subLevelNumberTobeLoaded;
        }
	}
    void Start()
    {
        // With no target name set, the screen stays on itself.
        if (meLoadingController.levelTobeLoaded != null)
        {
          Application.LoadLevel(meLoadingController.levelTobeLoaded);  
        }
        
    }
    public void Update()
    {
        if (Application.isLoadingLevel)
        {

        }
        else  if (!Application.isLoadingLevel)
        {
            loadingText.SetActive(false);
            continueButton.SetActive(true);
        }
    }
}
