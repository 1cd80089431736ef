/*
 * Drives one button on a level's pause or results screen: a tap on its collider shrinks it and
 * runs the action chosen by presentButton. Scene-changing actions write the target into
 * meLoadingController's static fields before opening the loading scene, which reads them there.
 * Resume and ReadyToStart instead change the game state held by the game and level controllers.
 * Awake must run before Start, because Start's Restart branch and Update both use the level
 * controller that Awake finds.
 */
using UnityEngine;
using System.Collections.Generic;

public class meLevelStatsButtonHandler : MonoBehaviour {
    public enum buttonType
    {
        None = 0,
        Home = 1,
        Continue = 2,
        Restart = 3,
        Resume = 4,
        TextGroup = 5,
        ReadyToStart = 6
    }
    private meGameControllerBase gameController;
    private meLevelController levelController;
    public buttonType presentButton;
    public GameObject pauseButton;
    public GameObject pauseHUD;
    public List<GameObject> hudElements;
    private meButtonAudioHandler buttonAudioHandler;
    public bool isGameStartButton;
	private Transform localTransform;
    public string sceneToBeLoaded;
    private mePlayerData playerDataController;
    private Vector3 initialScaleValue;
    private Vector3 setScaleValue;
    // Use this for initialization
	void Awake () {
        initialScaleValue = transform.localScale;
        // The pressed scale is 90% of the original, because Awake subtracts a tenth: a scale of
        // (1, 1, 1) becomes (0.9, 0.9, 0.9).
        setScaleValue = initialScaleValue -  initialScaleValue / 10;
        gameController = FindObjectOfType(typeof(meGameControllerBase)) as meGameControllerBase;
	    levelController = FindObjectOfType(typeof(meLevelController)) as meLevelController;
        playerDataController = FindObjectOfType(typeof (mePlayerData)) as mePlayerData;
	    localTransform = transform;
	}
	void Start ()
	{
	    if (presentButton == buttonType.Restart)
	    {
            // The scene name is the level enum's name, an underscore and the sub-level as a
            // number; sub-level value 2 gives "<level name>_2".
            sceneToBeLoaded = levelController.presentLevel + "_" + ((int)levelController.presentSubLevel);
	    }
        // Looked up here rather than in Awake; of the actions, only ReadyToStart uses it.
        buttonAudioHandler = FindObjectOfType(typeof(meButtonAudioHandler)) as meButtonAudioHandler;
	}
	public void PressButton()
	{
	    transform.localScale = setScaleValue;
	    LoadScene();
	}
	// Update is called once per frame
	void Update ()
	{
	    if (levelController.presentGameState == meGameControllerBase.GameState.PauseLevel)
	    {
			// Start buttons are hidden and made untappable while paused, and shown again in every
			// other state; other button types are left as they are.
			if(isGameStartButton)
			{
				localTransform.GetComponent<Collider>().enabled = false;
				localTransform.GetComponent<Renderer>().enabled = false;				
			}
		}
		else
		{
			if(isGameStartButton)
			{
				localTransform.GetComponent<Collider>().enabled = true;
				localTransform.GetComponent<Renderer>().enabled = true;					
			}
		}
		// A tap on this button's collider presses it once per touch.
		RaycastHit hit;
		// Only the first touch is tested, against this button's own collider, up to 1000 units
		// from the main camera; isTouched stays set until every finger lifts.
		if (Input.touchCount > 0 && !isTouched && GetComponent<Collider>().Raycast(Camera.main.ScreenPointToRay(Input.touches[0].position), out hit, 1000)) {
			isTouched = true;
			PressButton();
		}
		else if (Input.touchCount == 0) {
			isTouched = false;
		}
	}
	private bool isTouched;

	public void LoadScene()
    {
        switch (presentButton)
        {
            case meLevelStatsButtonHandler.buttonType.Continue:
                // The loading scene loads this name in its Start, so it must be set before the
                // load below.
                meLoadingController.levelTobeLoaded = sceneToBeLoaded;
                if (playerDataController != null)
                {
                    if (!playerDataController.playerData.playerInfo.isFullVersionUnlocked)
                    {
                        playerDataController.HideBanner();
                    }
                }
                Application.LoadLevel("LoadingScreen");
                break;

            case meLevelStatsButtonHandler.buttonType.Home:
                meLoadingController.levelTobeLoaded = sceneToBeLoaded;
                // -1 marks a trip home, which stops the loading screen from being kept alive
                // across the next load.
                meLoadingController.subLevelNumberTobeLoaded = -1;
                // Home is pressed on the pause screen, so time runs again for the menu.
                Time.timeScale = 1;
                if (playerDataController != null)
                {
                    if (!playerDataController.playerData.playerInfo.isFullVersionUnlocked)
                    {
                        playerDataController.HideBanner();
                    }
                }
                Debug.Log("Loading Scene ++++++++++++");
                Application.LoadLevel("LoadingScreen");
                break;

            case meLevelStatsButtonHandler.buttonType.Restart:
                // Rebuilt at press time from the current level, then loaded directly without going
                // through the loading scene.
                sceneToBeLoaded = levelController.presentLevel + "_" + ((int)levelController.presentSubLevel);
                Application.LoadLevel(sceneToBeLoaded);
                break;

            case meLevelStatsButtonHandler.buttonType.Resume:
                if (pauseButton != null && pauseHUD != null)
                {
                    // Clearing both flags lets the pause button be tapped again once the HUD
                    // returns.
                    pauseButton.GetComponent<mePauseButton>().touchedOnce = false;
                    pauseButton.GetComponent<mePauseButton>().isPressed = false;

                    pauseButton.SetActive(true);
                    pauseHUD.SetActive(false);
                    for (int i = 0; i < hudElements.Count; i++)
                    {
                        hudElements[i].SetActive(true);
                    }
   
                }
                // Resume returns to a running level if it had already started, otherwise to the
                // waiting-to-start state.
                if (levelController.startTheLevel)
                {
                    gameController.presentGameState = meGameControllerBase.GameState.StartLevel;
                }
                else
                {
                    gameController.presentGameState = meGameControllerBase.GameState.ReadyToStartLevel;
                }
                break;
            case meLevelStatsButtonHandler.buttonType.ReadyToStart:
                if (!mePlayerData.isSFXDisabled)
                {
                    buttonAudioHandler.PlayButtonSound();
                }
                // Either way startTheLevel is set; the state only moves to StartLevel when it was
                // waiting to start.
                if (levelController.presentGameState == meGameControllerBase.GameState.ReadyToStartLevel)
                {
                    levelController.presentGameState = meGameControllerBase.GameState.StartLevel;
                    levelController.startTheLevel = true;
                }
                else
                {
                    levelController.startTheLevel = true;
                }  
                // Deactivating itself removes the button, and with it this Update, once the level
                // starts.
                gameObject.SetActive(false);
                break;
            default:
                break;

        }
    }
}
