/*
 * Runs the options menu. It shows the music and sound buttons from saved settings and turns a tap
 * on any meButtonHandler into the action for its presentOption. It also opens or closes the
 * cloud-save message. Toggles keep a local flag and the saved player setting in step and save at
 * once. The player data component comes from the object named "PlayerData", looked up in Awake.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class meMenuOptionsController : MonoBehaviour
{
    private mePlayerData playerProfileData;
    private meButtonHandler.TypeOfOptionButton presentButton;
    public Camera buttonCam;

    public Mesh musicClose;
    public Mesh soundClose;
    public Mesh musicOn;
    public Mesh soundOn;
    private GameObject selectedButton;
    private meButtonAudioHandler buttonAudioHandler;


	public GameObject musicButton;
	public GameObject sfxButton;
    public GameObject creditsPage;
    public GameObject optionsLayout;
    public GameObject primaryButtonLayout;
    public GameObject buyButton;
    public GameObject rateMeScreen;
    public GameObject optionsButton;
    public GameObject featherLayout;
    public GameObject inviteFriendButton;
    public GameObject cloudMessageScreen;
    public GameObject gameCentreLayout;
    void Awake()
    {
        if (GameObject.Find("PlayerData") != null)
        {
            playerProfileData = GameObject.Find("PlayerData").GetComponent<mePlayerData>();
        }

        // The local toggles start from the saved settings so the first tap flips the right way:
        // saved music off shows the closed mesh, and the next tap turns music on.
        if (playerProfileData.playerData.playerInfo.isMusicDisabled)
        {
            musicButton.GetComponent<MeshFilter>().mesh = musicClose;
            disableMusic = true;
        }
        else
        {
            musicButton.GetComponent<MeshFilter>().mesh = musicOn;
            disableMusic = false;
        }

        if (playerProfileData.playerData.playerInfo.isSFXDisabled)
        {
            sfxButton.GetComponent<MeshFilter>().mesh = soundClose;
            disableSound = true;
        }
        else
        {
            sfxButton.GetComponent<MeshFilter>().mesh = soundOn;
            disableSound = false;
        }

    }
    private bool touchedOnce;

    private bool disableMusic;
    private bool disableSound;
	// Use this for initialization
	void Start ()
    {
	    buttonAudioHandler = FindObjectOfType(typeof(meButtonAudioHandler)) as meButtonAudioHandler;
        playerProfileData.playerData.Save();
	}

    /// <summary>
    /// Acts on presentButton and selectedButton, both set by Update just before the call.
    /// </summary>
    void CheckButtonForButtonClick()
    {
        switch (presentButton)
        {
            case meButtonHandler.TypeOfOptionButton.Credit:

                // The credits replace every other menu group.
                featherLayout.SetActive(false);
                buyButton.SetActive(false);
                creditsPage.SetActive(true);
                optionsLayout.SetActive(false);
                primaryButtonLayout.SetActive(false);
                inviteFriendButton.SetActive(false);
                break;
            case meButtonHandler.TypeOfOptionButton.Facebook:
                // The achievement is granted on the tap itself, before the page opens.
                playerProfileData.ActivateFBLikeAchievement();
                Application.OpenURL("https://social.example/game-page");
                break;
            case meButtonHandler.TypeOfOptionButton.Rate:
                // The options button's clicked flag is cleared as its layout is hidden for the
                // rate screen.
                optionsButton.GetComponent<meMenuButtonManager>().isButtonClicked = false;
                buyButton.SetActive(false);
                optionsLayout.SetActive(false);
                primaryButtonLayout.SetActive(false);
                rateMeScreen.SetActive(true);
                break;
            case meButtonHandler.TypeOfOptionButton.Music:
                // Each tap flips the local flag and the saved setting together, saves right away
                // and swaps the tapped button's mesh to match.
                if (!disableMusic)
                {
                    selectedButton.GetComponent<MeshFilter>().mesh = musicClose;
                    disableMusic = true;
                    playerProfileData.playerData.playerInfo.isMusicDisabled = true;
                    playerProfileData.playerData.Save();
                }
                else
                {
                    selectedButton.GetComponent<MeshFilter>().mesh = musicOn;
                    playerProfileData.playerData.playerInfo.isMusicDisabled = false;
                    playerProfileData.playerData.Save();
                    disableMusic = false;
                }
                break;
            case meButtonHandler.TypeOfOptionButton.SFX:
                if (!disableSound)
                {
                    selectedButton.GetComponent<MeshFilter>().mesh = soundClose;
                    disableSound = true;
                    playerProfileData.playerData.playerInfo.isSFXDisabled = true;
                    playerProfileData.playerData.Save();

                }
                else
                {
                    selectedButton.GetComponent<MeshFilter>().mesh = soundOn;
                    disableSound = false;
                    playerProfileData.playerData.playerInfo.isSFXDisabled = false;

                    playerProfileData.playerData.Save();
                }
                break;
            case meButtonHandler.TypeOfOptionButton.Twitter:
                Application.OpenURL("https://microblog.example/game-page");
                break;
            // This option opens the page first and then grants its achievement.
            case meButtonHandler.TypeOfOptionButton.Pritedor:
                Application.OpenURL("https://store.example/developer?id=Studio");
                playerProfileData.ActivateMoreFromPritedorAchievement();
                break;
            case meButtonHandler.TypeOfOptionButton.Achievement:
			// Both go through the static gpsController rather than this player data instance.
			mePlayerData.gpsController.ShowAchievements();
                break;
            case meButtonHandler.TypeOfOptionButton.LeaderBoard:
			mePlayerData.gpsController.ShowLeaderBoard();
                break;
            default:
                break;
        }

    }
	
	// Update is called once per frame
	void Update ()
    {
        // A single touch or a held left mouse button; buttonCam, when set, replaces the main
        // camera for the ray.
        if (Input.touchCount == 1 || Input.GetMouseButton(0))
        {
            Ray ray;
            // A mouse press with no touch aims with the mouse position.
            Vector2 point = Input.touchCount > 0 ? Input.touches[0].position : (Vector2)Input.mousePosition;

            if (buttonCam != null)
            {
                ray = buttonCam.ScreenPointToRay(point);
            }
            else
            {
                 ray = Camera.main.ScreenPointToRay(point);
            }
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 1000))
            {
                // touchedOnce is set on any hit, even on a collider without meButtonHandler. So
                // one press acts at most once, and sliding onto a button does nothing until
                // release.
                if (!touchedOnce)
                {
                    if (hit.collider.gameObject.GetComponent<meButtonHandler>() != null)
                    {
                        buttonAudioHandler.PlayButtonSound();
                        selectedButton = hit.collider.gameObject;
                        presentButton = hit.collider.gameObject.GetComponent<meButtonHandler>().presentOption;
                        CheckButtonForButtonClick();

                    }
                        touchedOnce = true;
                }
            }
        }
        else
        {
            // Releasing all input re-arms the next press.
            touchedOnce = false;
        }
	}

    /// <summary>
    /// When signed in, cloud data is loaded and the message screen replaces the main layouts;
    /// otherwise this call only starts sign-in and shows nothing.
    /// </summary>
    public void DisplayCloudMessageScreen()
    {
        if (Social.localUser.authenticated)
        {
            playerProfileData.LoadDataFromCloud();
            cloudMessageScreen.SetActive(true);
            primaryButtonLayout.SetActive(false);
            gameCentreLayout.SetActive(false);
        }
        else
        {
            playerProfileData.AuthenticateGPSUser();
        }
    }

    public void SyncDataFromCloud()
    {            
        // Merging and then reloading the main menu makes every menu script start again from the
        // merged data.
        playerProfileData.CompareAndMergeData();
        Application.LoadLevel("MainMenu");
    }
    public void CloseCloudMessageScreen()
    {
        // Undoes exactly what DisplayCloudMessageScreen hid.
        cloudMessageScreen.SetActive(false);
        primaryButtonLayout.SetActive(true);
        gameCentreLayout.SetActive(true);
    }
}
