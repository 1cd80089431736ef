/*
 * Shows a rate-me prompt in place of the menu layout. Rating opens the store page on Android or
 * iPhone, marks rating as done and fires the rate achievement. Later advances the prompt counter
 * and saves it. Both show the buy button unless the full version is unlocked, then close the
 * prompt.
 */
using UnityEngine;
public class meRateMeController : MonoBehaviour {
	public GameObject rateMeWindow;
	public GameObject menuLayout;
	public GameObject buyButton;
	meButtonAudioHandler buttonAudioHandler;
	mePlayerData playerProfileData;
	string urlToOpen;
	// Use this for initialization
	void Start () {
		if(GameObject.Find("PlayerData") != null) {
			playerProfileData = GameObject.Find("PlayerData").GetComponent<mePlayerData>();
		}
		buttonAudioHandler =FindObjectOfType(typeof(meButtonAudioHandler)) as meButtonAudioHandler;
	}
	
	public void EnableRateMeWindow () {
		rateMeWindow.SetActive(true);
		menuLayout.SetActive(false);
	}
	
	void DisableRateMeWindow() {
		rateMeWindow.SetActive(false);
		menuLayout.SetActive(true);
	}

	public void ClickedRateMe () {
		buttonAudioHandler.PlayButtonSound();
		if (Application.platform == RuntimePlatform.Android){
			playerProfileData.playerData.playerInfo.isRateMeCompleted = true;
			urlToOpen="https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID";
		} else if(Application.platform == RuntimePlatform.IPhonePlayer) {
			playerProfileData.playerData.playerInfo.isRateMeCompleted = true;
			urlToOpen = "https://itunes.apple.com/us/app/krishna-run/idYOUR_APP_ID?ls=1&mt=8";
		} else {}
		if (urlToOpen != null) {
			Application.OpenURL(urlToOpen);
		}
		playerProfileData.ActivateRateMeAchievement();
		if (!playerProfileData.playerData.playerInfo.isFullVersionUnlocked) {
			buyButton.SetActive(true);
		}
		DisableRateMeWindow();
	}

	public void ClickedLater () {
		if (!playerProfileData.playerData.playerInfo.isFullVersionUnlocked) {
			buyButton.SetActive(true);
		}
		// The counter cycles through the levels 0 to 8: 8 becomes 0. It is saved right away.
		if (playerProfileData.playerData.playerInfo.levelNumberForRateMe>=8) {
			playerProfileData.playerData.playerInfo.levelNumberForRateMe = 0;
		} else {
			playerProfileData.playerData.playerInfo.levelNumberForRateMe ++;
		}
		playerProfileData.playerData.Save();
		buttonAudioHandler.PlayButtonSound();
		DisableRateMeWindow();
	} 
}
