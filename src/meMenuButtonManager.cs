using UnityEngine;

/// <summary>
/// A menu button that acts once per touch on its own collider. Which action it has is set per
/// button: the options toggle, the rate window, the cloud save screen, a sub level, or the unlock
/// message.
/// </summary>
public class meMenuButtonManager : MonoBehaviour {
	public enum ButtonAction {
		None,
		Options,
		RateNow,
		RateLater,
		CloudMessage,
		CloudSync,
		CloudClose,
		SubLevel,
		UnlockConfirm,
		UnlockCancel
	}

	public ButtonAction presentAction;
	public Camera buttonCam;
	// True while the options layout opened by this button is shown.
	public bool isButtonClicked;
	public GameObject optionsLayout;
	public meRateMeController rateMeController;
	public meMenuOptionsController optionsController;
	public KeyandLocks keyandLocks;

	private meButtonAudioHandler buttonAudioHandler;
	private mePlayerData playerProfileData;
	private bool isTouched;

	void Start() {
		buttonAudioHandler = FindObjectOfType(typeof(meButtonAudioHandler)) as meButtonAudioHandler;
		playerProfileData = FindObjectOfType(typeof(mePlayerData)) as mePlayerData;
	}

	// A touch still held from before the button was shown is ignored until it is released.
	void OnEnable() {
		isTouched = true;
	}

	void Update() {
		if (Input.touchCount == 0) {
			isTouched = false;
			return;
		}
		for (int i = 0; i < Input.touchCount && !isTouched; i++) {
			Ray ray = (buttonCam != null ? buttonCam : Camera.main).ScreenPointToRay(Input.touches[i].position);
			RaycastHit hit;
			if (GetComponent<Collider>().Raycast(ray, out hit, 1000)) {
				isTouched = true;
				// The rate window's own handlers play the click themselves.
				if (presentAction != ButtonAction.RateNow && presentAction != ButtonAction.RateLater) {
					buttonAudioHandler.PlayButtonSound();
				}
				DoAction();
			}
		}
	}

	void DoAction() {
		switch (presentAction) {
			case ButtonAction.Options:
				isButtonClicked = !isButtonClicked;
				optionsLayout.SetActive(isButtonClicked);
				break;
			case ButtonAction.RateNow:
				rateMeController.ClickedRateMe();
				break;
			case ButtonAction.RateLater:
				rateMeController.ClickedLater();
				break;
			case ButtonAction.CloudMessage:
				optionsController.DisplayCloudMessageScreen();
				break;
			case ButtonAction.CloudSync:
				optionsController.SyncDataFromCloud();
				break;
			case ButtonAction.CloudClose:
				optionsController.CloseCloudMessageScreen();
				break;
			case ButtonAction.SubLevel:
				// Sub levels are 0-based here and 1-based in the scene names, so sub level 0 of
				// level 2 loads "StorkyBakasur_1".
				meLevelsButtonHandler subLevelButton = GetComponent<meLevelsButtonHandler>();
				playerProfileData.subLevelNumber = subLevelButton.subLevelNumber;
				meLoadingController.levelNumberTobeLoaded = playerProfileData.levelNumber;
				meLoadingController.subLevelNumberTobeLoaded = subLevelButton.subLevelNumber;
				meLoadingController.levelTobeLoaded = (meGameControllerBase.GameLevels)playerProfileData.levelNumber + "_" + (subLevelButton.subLevelNumber + 1);
				subLevelButton.PressButton();
				meLoadingController.LoadLevel();
				break;
			case ButtonAction.UnlockConfirm:
				keyandLocks.ConfirmUnlock();
				break;
			case ButtonAction.UnlockCancel:
				keyandLocks.CancelUnlock();
				break;
		}
	}
}
