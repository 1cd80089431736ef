/*
 * Runs one level scene as a state machine that Update polls every frame on presentGameState, which
 * is inherited from meGameControllerBase along with the level, sub-level and score counters. Start
 * reads the level indices from the "PlayerData" profile, finds the stats display, pause button,
 * animation controller and running SFX, and triggers ad and analytics calls. EndLevel writes
 * completion flags and best results into the profile through UpdatePlayerData, then shows either
 * the stats screen or the boss death scene. StopLevel and Restart reload the same scene through
 * coroutines that set meLoadingController statics first. After EndLevel a latch makes Update
 * return at once.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// This class contains the functionalities which populate the Level with each Gameplay.
/// </summary>

public class meLevelController : meGameControllerBase {

    /// <summary>
    /// Set in Start only when a GameObject named "PlayerData" exists; while it is null, every
    /// profile write, save and ad call guarded on it is skipped.
    /// </summary>
    private mePlayerData playerProfileData;
    private meLevelCompleteStatsDisplay levelStats;	
	public GameObject bossDeathScene;
	public GameObject restartButton;
	public GameObject continueButton;
	public mePauseButton pauseButton;

	private mePlayerAnimationControl  playerAnimController;
	public GameObject pauseHud;

	public mePlayerRunningSFX playerRunSFX;
	public bool newHighScore;
	/// <summary>
	/// Copied from the profile in Start; levelNumber is the first index of every profile array and
	/// is also cast into presentLevel.
	/// </summary>
	int levelNumber;
	int subLevelNumber;
	/// <summary>
	/// Becomes true once the boss death sequence starts, so it runs only once; it also stops
	/// DisplayLevelStatsScreen from giving the Continue button a next scene.
	/// </summary>
	bool activateOnce = false;
	public bool activateBossDeath;
	public int playerHealth;
	public bool startTheLevel;
	bool playAudioOnce = false;

	public bool isInTutorialMode;

	Animator anim;
	
	// Use this for initialization
	void Start(){
		
		// Without this object, levelNumber stays 0 and presentLevel keeps whatever value it
		// already had.
		if (GameObject.Find ("PlayerData") != null) {
			playerProfileData = GameObject.Find ("PlayerData").GetComponent<mePlayerData> ();
		}

		if (playerProfileData != null) {
			levelNumber = playerProfileData.levelNumber;
			subLevelNumber = playerProfileData.subLevelNumber;
			presentLevel = (GameLevels)levelNumber;

		}
	

		// FindObjectOfType skips inactive objects, so the stats display must be active when the
		// scene loads; it is hidden here, and Update shows it later.
		levelStats = FindObjectOfType(typeof(meLevelCompleteStatsDisplay))	as meLevelCompleteStatsDisplay;
		levelStats.gameObject.SetActive (false);
		pauseButton = FindObjectOfType (typeof(mePauseButton)) as mePauseButton;		
		playerAnimController = FindObjectOfType (typeof(mePlayerAnimationControl)) as mePlayerAnimationControl;

		playerRunSFX = FindObjectOfType (typeof(mePlayerRunningSFX)) as mePlayerRunningSFX;

			// LevelFadeInOutTransition sets this flag just before it reloads the scene, so every
			// restart shows one full interstitial here, unless the full version is unlocked.
			if(meLoadingScreen.isGameRestarted){
			meLoadingScreen.isGameRestarted = false;
			if(playerProfileData!= null && !playerProfileData.playerData.playerInfo.isFullVersionUnlocked)
			playerProfileData.ShowFullInterstitialAd();
			}

		ShowAD();
		ShowBanner();
		if(playerProfileData!= null)
		playerProfileData.googleanalytic.LogScreen("Level "+presentLevel.ToString()+"."+presentSubLevel.ToString());


	}

	/// <summary>
	/// Waits 0.5 s before it activates the boss death scene, and yields to the frame loop in
	/// between.
	/// </summary>
	IEnumerator FadeOutBossScene()
	{
		yield return new WaitForSeconds (0.5f);

		bossDeathScene.SetActive (true);
	}

	/// <summary>
	/// Adds 2 s before LevelFadeInOutTransition's own 0.5 s, so a stopped level reloads about 2.5 s
	/// after StopLevel begins.
	/// </summary>
	IEnumerator WaitBeforeFadeInOutStarts()
	{
		yield return new WaitForSeconds (2.0f);
		
		StartCoroutine (LevelFadeInOutTransition ());
	}

	IEnumerator LevelFadeInOutTransition()
	{
		yield return new WaitForSeconds (0.5f);
		// These statics are read in the next scene; -1 for the sub-level differs from the real
		// sub-level that DisplayLevelStatsScreen stores for its Restart button.
		meLoadingScreen.isGameRestarted = true;
		meLoadingController.subLevelNumberTobeLoaded = -1;
		meLoadingController.levelTobeLoaded = presentLevel.ToString() + "_" + (int)presentSubLevel;
		// showad keeps the level-four ad to one call per scene instance.
		if (!showad) {
						showad = true;
						ShowAdLevelFour ();
				}
		// Reloads the current scene by name: a level whose enum name is L, at sub-level value 2,
		// loads "L_2".
		Application.LoadLevel (presentLevel.ToString() + "_" + (int)presentSubLevel);
	}

	public void MuteSFX()
	{
		playerRunSFX.MuteRunningSFX ();
	}
	
	// Update is called once per frame
bool isPlayerDataUpdated = false;
	void Update () {
		// isPlayerDataUpdated is set at the end of EndLevel, so profile writes and the stats
		// screen happen once, and Update ignores every state after that.
		if (isPlayerDataUpdated)
						return;
		switch (presentGameState) {

			case GameState.StartLevel: 
			// Restores normal time after a pause, except in tutorial mode, which moves to
			// TutorialMode and keeps time frozen there.
			if(Time.timeScale == 0 && !isInTutorialMode)
				Time.timeScale =1;

			if(isInTutorialMode)
			{
				presentGameState = GameState.TutorialMode;
			}

			pauseButton.gameObject.SetActive(true);
		
			break;
		
			// Runs every frame while paused: it mutes the running sound, sets timeScale to 0 and
			// keeps the pause HUD active.
			case GameState.PauseLevel: 
				MuteSFX();
			Time.timeScale = 0;
			pauseButton.GetComponent<mePauseButton>().ActivatePauseHud();
				
				break;

			case GameState.EndLevel:
			MuteSFX();
			// Saving comes first, so the score and newHighScore are set before the stats screen
			// reads them.
			if (playerProfileData != null) {
					UpdatePlayerData();
				}

			// On the fourth sub-level, activateBossDeath picks between the one-time boss death
			// scene and the stats screen with no Continue button.
			if(presentSubLevel == SubLevels.SubLevelFour)
			{
				if(activateBossDeath)
				{
					Debug.Log("boss death");

					if(!activateOnce)
					{
						if(playerProfileData != null && !playerProfileData.playerData.playerInfo.isFullVersionUnlocked)
							PlayerPrefs.SetString ("ADallowed","Yes");

						Debug.Log("boss death   1");
						StartCoroutine(FadeOutBossScene());
						activateOnce = true;
						HideBanner();
					}
				}
				else{
					// The fourth sub-level has no next sub-level, so Restart moves to Continue's
					// position and Continue is hidden.
					restartButton.transform.position = continueButton.transform.position;
					continueButton.SetActive(false);
					levelStats.gameObject.SetActive(true);
					DisplayLevelStatsScreen();
				}
			}
			else
			{
				// Score is enemies × enemyScoreMultiplier + gems × 50 + morals × 1000 + health ×
				// 50; for example 3 gems, 1 moral and 4 health add 150 + 1000 + 200 to the enemy
				// term.
				totalScore = (numberOfEnemiesKilled *enemyScoreMultiplier) + (numberOfGemsCollected * 50) + (numberOfMoralCompleted * 1000) + playerHealth *50;
				levelStats.gameObject.SetActive(true);
				DisplayLevelStatsScreen();

			}
			pauseButton.gameObject.SetActive(false);
			isPlayerDataUpdated = true;
			Debug.Log("allowing calling");
			// An interstitial follows a completed stage only below the fourth sub-level; on the
			// fourth, the reload in LevelFadeInOutTransition gives the ad instead.
			if(playerProfileData != null && !playerProfileData.playerData.playerInfo.isFullVersionUnlocked && presentSubLevel != SubLevels.SubLevelFour)	
			StartCoroutine(Displayad());
				break;
			case GameState.BossFight:
				// Undoes a pause from PauseLevel once the boss fight resumes.
				if(Time.timeScale == 0)
					Time.timeScale =1;

			//Nothing to be done as such.
				break;

			case GameState.StopLevel:
				MuteSFX();
			restartButton.transform.position = continueButton.transform.position;
		continueButton.SetActive(false);
			if(presentSubLevel == SubLevels.SubLevelFour)
			{
				// Without braces, only the activation depends on the Tired state;
				// DisplayLevelStatsScreen runs either way.
				if(playerAnimController.presentState == meBaseCharacterAnimationController.CharacterAnimationStates.Tired)
				levelStats.gameObject.SetActive(true);
			DisplayLevelStatsScreen();
			}
			else if(!isTransitionStarted){
			isTransitionStarted = true;
			StartCoroutine(WaitBeforeFadeInOutStarts());}
			pauseButton.gameObject.SetActive(false);



			break;

			case GameState.Restart:
			
			if(pauseButton.gameObject.activeSelf)
			{
				Debug.Log("restart condiion");
			}
				pauseButton.gameObject.SetActive(false);
				
				// Skips the 2 s wait that StopLevel adds and reloads after 0.5 s.
				if(!isTransitionStarted){
				isTransitionStarted = true;
				StartCoroutine(LevelFadeInOutTransition());}
				break;
			case GameState.ReadyToStartLevel:

				break;

			// Holds time at zero for as long as the tutorial state lasts; StartLevel sends it here
			// again while isInTutorialMode is set.
			case GameState.TutorialMode:
				Time.timeScale = 0;
				isInTutorialMode = true;
				break;
		}
		//End of Switch

	}//End of Update

	/// <summary>
	/// Requires playerProfileData to be non-null, as its only caller checks. Profile arrays use
	/// levelNumber and presentSubLevel minus one as indices, so sub-level values start at 1.
	/// </summary>
	private void UpdatePlayerData()
	{
		// On level complete, update the player profile data for total score on the current level.
		// 1. For the first time, score should simply be updated after the level completion.
		// 2. The next time , current score should be compared with the previously stored one and then updated.

		if (presentGameState == GameState.EndLevel) {
			
			// Any level after index 0, or any fourth sub-level, turns on the "ADallowed"
			// preference.
			if(levelNumber >=1 || presentSubLevel == SubLevels.SubLevelFour)
			{
				Debug.Log("allowing ads now");
				PlayerPrefs.SetString("ADallowed","Yes");}
			// A completed fourth sub-level also marks its enemies, gems and morals as complete,
			// whatever the counts were.
			playerProfileData.playerData.playerInfo.isSubLevelCompleted[levelNumber,(int)presentSubLevel-1] =  true;				
			if (presentSubLevel == SubLevels.SubLevelFour) {
				// Only level indices 0 to 7 unlock the next level and its first sub-level, for
				// example 7 unlocks 8; index 8 unlocks nothing.
				if(levelNumber <9  && levelNumber !=8){
				playerProfileData.playerData.playerInfo.isLevelLocked[levelNumber+1] =  false;	
				playerProfileData.playerData.playerInfo.isSubLevelLocked[levelNumber+1,0] = false;
				}
				playerProfileData.playerData.playerInfo.isEnemiesFullyKilled [levelNumber, (int)presentSubLevel - 1] = true;
				playerProfileData.playerData.playerInfo.isGemsFullyCollected [levelNumber, (int)presentSubLevel - 1] = true;
				playerProfileData.playerData.playerInfo.isMoralsFullyCompleted [levelNumber, (int)presentSubLevel - 1] = true;

			} else {
				// Index presentSubLevel without the minus one is the next sub-level's slot:
				// finishing value 2 unlocks index 2, sub-level 3.
				playerProfileData.playerData.playerInfo.isSubLevelLocked[levelNumber, (int)presentSubLevel] =  false;			
				//use for enemies fully killed
				if (numberOfEnemiesKilled >= totalEnemiesTobeKilled) {
					playerProfileData.playerData.playerInfo.isEnemiesFullyKilled [levelNumber, (int)presentSubLevel - 1] = true;
				}
				
				//use for gems fully collected
				if (numberOfGemsCollected >= totalGemsTobeCollected) {
					playerProfileData.playerData.playerInfo.isGemsFullyCollected [levelNumber, (int)presentSubLevel - 1] = true;
				}
				
				//use for MOrals fully completed
				if (numberOfMoralCompleted >= totalMoralTobeCollected) {
					playerProfileData.playerData.playerInfo.isMoralsFullyCompleted [levelNumber, (int)presentSubLevel - 1] = true;
				}

				//Update Game Data

				if(playerProfileData.playerData.playerInfo.GemsCollected[levelNumber,(int)presentSubLevel-1] < numberOfGemsCollected)
				{
					playerProfileData.playerData.playerInfo.GemsCollected[levelNumber,(int)presentSubLevel-1] = numberOfGemsCollected;
				}
				if(playerProfileData.playerData.playerInfo.MoralsCollected[levelNumber,(int)presentSubLevel-1] < numberOfMoralCompleted)
				{
					playerProfileData.playerData.playerInfo.MoralsCollected[levelNumber,(int)presentSubLevel-1] = numberOfMoralCompleted;
				}
				if(playerProfileData.playerData.playerInfo.EnemyKilled[levelNumber,(int)presentSubLevel-1] < numberOfEnemiesKilled)
				{
					playerProfileData.playerData.playerInfo.EnemyKilled[levelNumber,(int)presentSubLevel-1] = numberOfEnemiesKilled;
				}
				totalScore = (numberOfEnemiesKilled * enemyScoreMultiplier) + (numberOfGemsCollected * 50) + (numberOfMoralCompleted *1000) + playerHealth*50;
				
				// newHighScore is set only when this run beats the stored best for this slot; an
				// equal score does not count.
				if(playerProfileData.playerData.playerInfo.totalScore[levelNumber,(int)presentSubLevel-1]<totalScore)
				{
					playerProfileData.playerData.playerInfo.totalScore[levelNumber,(int)presentSubLevel-1] = totalScore;
					newHighScore = true;
				}
			}

		}



		// Adds every slot of the 9 × 4 score grid to get the grand total.
		int totalScores = 0;
		for (int i = 0; i<9; i++) {
			for(int j=0; j<4; j++){
				totalScores +=playerProfileData.playerData.playerInfo.totalScore[i,j];
			}
		}

		// previousLevelScore[0,0] holds the best grand total; the leaderboard gets a post only
		// when that total goes up.
		if (totalScores > playerProfileData.playerData.playerInfo.previousLevelScore [0, 0]) {
			playerProfileData.playerData.playerInfo.previousLevelScore [0, 0] = totalScores;
			mePlayerData.gpsController.PostToLeaderBoard(totalScores,mePlayerData.gpsController.leaderBoardID);
		}

			playerProfileData.SaveDataToCloud ();
		// levelNumberForRateMe keeps the highest level index completed so far.
		if (levelNumber > playerProfileData.playerData.playerInfo.levelNumberForRateMe) {
			playerProfileData.playerData.playerInfo.levelNumberForRateMe = levelNumber;
		}


		playerProfileData.playerData.Save ();


	}

	

	/// <summary>
	/// Sets up each stats button by its type; the Restart and Continue scene names follow the same
	/// "Level_SubLevel" pattern used for reloading.
	/// </summary>
	private void DisplayLevelStatsScreen()
	{
		HideBanner ();
		int numberOfButtons = levelStats.buttons.Count;
		

		for (int i = 0; i < numberOfButtons; i++) {
			// Restart also writes the level and sub-level statics, so the loading scene reloads
			// this exact sub-level.
			if (levelStats.buttons [i].presentButton == meLevelStatsButtonHandler.buttonType.Restart) {
				meLoadingController.levelNumberTobeLoaded = (int)presentLevel;
				meLoadingController.subLevelNumberTobeLoaded = (int)presentSubLevel;
				levelStats.buttons [i].sceneToBeLoaded = presentLevel.ToString () + "_" + (int)presentSubLevel;
			}// end of restart condition

			else if (levelStats.buttons [i].presentButton == meLevelStatsButtonHandler.buttonType.Continue
			         && presentSubLevel != SubLevels.SubLevelFour) {
				// Continue points at the next sub-level, for example value 2 gives "L_3"; once the
				// boss sequence has started, it is left unassigned.
				if (!activateOnce) {
					levelStats.buttons [i].sceneToBeLoaded = presentLevel.ToString () + "_" + ((int)presentSubLevel + 1);
				}
			}
			else if(levelStats.buttons [i].presentButton == meLevelStatsButtonHandler.buttonType.TextGroup &&  presentSubLevel == SubLevels.SubLevelFour)
			{
				// On the fourth sub-level, the text group gives way to the try-again text, and the
				// final level's AudioSource plays only once.
				if ((presentGameState == GameState.EndLevel || presentGameState == GameState.StopLevel)) {
					(levelStats.buttons [i]).gameObject.SetActive (false);
					levelStats.tryAgainText.SetActive(true);
					if(presentLevel == GameLevels.EndofKingKaans && GetComponent<AudioSource>() !=null && !playAudioOnce)
					{
						GetComponent<AudioSource>().Play();
						playAudioOnce = true;
					}
				}
			}

		}// end of for
	}
	    
	private bool isAdBeenCalled = false;
	/// <summary>
	/// Asks the profile for an interstitial with GetFullInterstitialAd, unlike the other ad
	/// methods, which call ShowFullInterstitialAd.
	/// </summary>
	public void ShowAD()
	{
		if (playerProfileData != null &&  !playerProfileData.playerData.playerInfo.isFullVersionUnlocked) {
						playerProfileData.GetFullInterstitialAd ();
				}
				isAdBeenCalled = true;
	}

	public void ShowBanner()  
	{
	}

	public void HideBanner()
	{
	}
	bool showad = false;
	// StopLevel and Restart start the scene reload once, not on every frame.
	bool isTransitionStarted = false;

	/// <summary>
	/// Called only after the EndLevel null check; it shows the ad 0.01 s later instead of in the
	/// same frame.
	/// </summary>
	IEnumerator Displayad()
	{
		yield return new WaitForSeconds (0.01f);
		if (!playerProfileData.playerData.playerInfo.isFullVersionUnlocked) {
						playerProfileData.ShowFullInterstitialAd ();
				}
	}

	public void ShowAdLevelFour()
	{
		Debug.Log ("call recorded");
		if (playerProfileData != null && !playerProfileData.playerData.playerInfo.isFullVersionUnlocked) {
			playerProfileData.ShowFullInterstitialAd ();
		}
	}
}
