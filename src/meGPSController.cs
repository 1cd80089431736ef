/*
 * Wraps Google Play Games sign-in, leaderboard, achievements and cloud saves through Unity's
 * Social API and the saved-game client. Start must run first, because it builds the player record
 * and activates the platform. Asking for the leaderboard or achievements while signed out sets a
 * pending flag, and the sign-in callback acts on it. Saving and loading both open one named saved
 * game. writemydata and readmydata decide what SavedGameOpened does next, and loaded bytes wait in
 * byteArrFromCloud until SyncCloudDataToLocal applies them.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using System;
/// <summary>
/// A plain class rather than a MonoBehaviour, so Start is an ordinary method its owner has to call.
/// </summary>
public class meGPSController {
	private meDataSerialization playerData;
	/// <summary>
	/// Set while a sign-in request is out; AuthenticateUserForGPS returns early until the callback
	/// clears it.
	/// </summary>
	public bool isWaitingForAuthentication = false;
	private byte[] myData;
	byte[] byteArrFromCloud;
	private string statusText = "Ready";
	public string textStatus = "Status Info.....";
	private bool callAchievementMethod;
	/// <summary>
	/// Set by ShowLeaderBoard when signed out, so the sign-in callback opens the leaderboard
	/// afterwards.
	/// </summary>
	public bool callLeaderBoardMethod;
	string functionToBeCalled;
	/// <summary>
	/// SaveDataToCloud or LoadCloudData sets exactly one of these before OpenSavedGame;
	/// SavedGameOpened checks the write flag first.
	/// </summary>
	bool readmydata=false;
	bool writemydata=false;
	string myCloudData = "userDataOnCloud";
	
	public string leaderBoardID = "YOUR_LEADERBOARD_ID";
	
	public string achievement_AllFeatherVillage = "YOUR_ACHIEVEMENT_ID_ALL_FEATHER";
	public string achievement_AllFeatherForest = "YOUR_ACHIEVEMENT_ID_ALL_FEATHER";
	public string achievement_AllFeatherCity = "YOUR_ACHIEVEMENT_ID_ALL_FEATHER_CITY";
	public string achievement_Collect800Gems = "YOUR_ACHIEVEMENT_ID_COLLECT_800_GEMS";
	public string achievement_Completed3Morals = "YOUR_ACHIEVEMENT_ID_COMPLETED_3_MORALS";
	public string achievement_Killed15Enemies = "YOUR_ACHIEVEMENT_ID_KILLED_15_ENEMIES";
	public string achievement_Collected2000Gems = "YOUR_ACHIEVEMENT_ID_COLLECTED_2000_GEMS";
	public string achievement_Completed30Morals = "YOUR_ACHIEVEMENT_ID_COMPLETED_30_MORALS";
	public string achievement_Killed40Enemies = "YOUR_ACHIEVEMENT_ID_KILLED_40_ENEMIES";
	public string achievement_Collected5000Gems = "YOUR_ACHIEVEMENT_ID_COLLECTED_5000_GEMS";
	public string achievement_Completed100Morals = "YOUR_ACHIEVEMENT_ID_COMPLETED_100_MORALS";
	public string achievement_Killed90Enemies = "YOUR_ACHIEVEMENT_ID_KILLED_90_ENEMIES";
	public string achievement_LikeKrishnaGame = "YOUR_ACHIEVEMENT_ID_LIKE_GAME";
	public string achievement_RateKrishna = "YOUR_ACHIEVEMENT_ID_RATE_GAME";
	public string achievement_MoreFromPritedor = "YOUR_ACHIEVEMENT_ID_MORE_GAMES";
	public void Start () {
		playerData = new meDataSerialization ();
	    PlayGamesClientConfiguration config = new
        PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .Build();
		PlayGamesPlatform.InitializeInstance(config);
	    PlayGamesPlatform.Activate();		                       
	}

	public bool CheckUserLoggedIn () {
		if(Social.localUser.authenticated) {
			return true;
		} else {
			return false;
		}
	}

	public void AuthenticateUserForGPS()
	{
		// A second call while a request is pending does nothing, and a user who is already signed
		// in is not authenticated again.
		if (isWaitingForAuthentication){
			return;
		}
		if (!Social.localUser.authenticated) {
			isWaitingForAuthentication= true;
			statusText = "Authenticating...";
			// Before each sign-in attempt the platform is configured again with saved games
			// enabled and activated again.
			PlayGamesClientConfiguration config = new
				PlayGamesClientConfiguration.Builder()
					.EnableSavedGames()
					.Build();
			PlayGamesPlatform.InitializeInstance(config);
			// Activate the Google Play Games platform
			PlayGamesPlatform.Activate();
			Social.localUser.Authenticate((bool success) => {
				isWaitingForAuthentication= false;
				statusText = success ? "Succesfully Authenticated" : "Authentication Failed";
				// If both flags are set, achievements win and only that flag is cleared, so the
				// leaderboard waits for a later sign-in callback. On failure both flags stay set,
				// so the next successful sign-in still opens the UI that was asked for.
				if(success){
					if(callAchievementMethod){
						callAchievementMethod = false;
						Social.ShowAchievementsUI();
					} else if(callLeaderBoardMethod) {
						callLeaderBoardMethod = false;
						Social.ShowLeaderboardUI();
					}
				}
			});
		}	
	}
	
	/// <summary>
	/// Does nothing when signed out. The leaderBoardID parameter picks the board, not the field of
	/// the same name, and the outcome is only logged.
	/// </summary>
	public void PostToLeaderBoard (int score, string leaderBoardID) {
		if(Social.localUser.authenticated){
			Social.ReportScore (score, leaderBoardID, (bool success) => {
				if (success) {
					Debug.Log("score posted");
				} else {
					Debug.Log("score posted not");
				}
			});
		}
	}

	/// <summary>
	/// Reports 100 percent progress, which unlocks the achievement in one call; calls made while
	/// signed out are dropped and the result is ignored.
	/// </summary>
	public void UnlockAchievement (string achievementID) {
		if(Social.localUser.authenticated){
			Social.ReportProgress(achievementID, 100.0f, (bool success) => {
			});
		}
	}

	public void ShowLeaderBoard () {
		Debug.Log("show leadbod");
		if(!Social.localUser.authenticated) {
			callLeaderBoardMethod = true;
			AuthenticateUserForGPS();
		} else {
			Social.ShowLeaderboardUI();
		}
	}

	public void ShowAchievements () {
		Debug.Log("show achieve");
		if(!Social.localUser.authenticated) {
			callAchievementMethod = true;
			AuthenticateUserForGPS();
		} else {
			Social.ShowAchievementsUI();
		}
	}
	/// <summary>
	/// Flags a write and opens the saved game. The bytes written come from the playerData field
	/// built in Start and are read once the open completes.
	/// </summary>
	public void SaveDataToCloud(meDataSerialization playerData) {
		Debug.Log("this is save data to cloud");
		writemydata=true;
		readmydata=false;
		OpenSavedGame();
	}

	public void OnStateSaved(bool success, int slot) {
		Debug.Log("onstatesaved");
		if (success)	{
			Debug.Log("saving to cloud++++++++++++++********************");
			textStatus= "Saving success";
		} else {
			Debug.Log("saving to cloud FAILED    ++++++++++++++********************");
			textStatus= "Saving failed";
		}
	}

	/// <summary>
	/// Flags a read; the loaded bytes arrive later, asynchronously, in SavedGameDataRead.
	/// </summary>
	public void LoadCloudData(meDataSerialization playerInfo) {
		writemydata=false;
		readmydata=true;	
		OpenSavedGame();
	}
	void OpenSavedGame() {
		// Saves and loads share this one fixed name, so both act on the same saved game.
		string filename = "SaveKrishnaRun";
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		// Reads from the cache when it can, otherwise from the network; conflicts are resolved
		// automatically with UseUnmerged before SavedGameOpened runs.
		savedGameClient.OpenWithAutomaticConflictResolution(filename, DataSource.ReadCacheOrNetwork,
		                           ConflictResolutionStrategy.UseUnmerged, SavedGameOpened);
	}
	
	void SavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game) {
		Debug.Log("On save game opened"+status);
		// On any status other than success, neither a save nor a load happens and both flags keep
		// their values.
		if (status == SavedGameRequestStatus.Success) {
			// handle reading or writing of saved game.
			if(writemydata){
				Debug.Log("going to call write my data");
				myData = playerData.GetByteArray();
				// Each save sends the same constant played time: one day, two hours and thirty
				// seconds.
				TimeSpan totalPlaytime = new TimeSpan(1,2,0,30,0);
				SaveGame(game, myData, totalPlaytime);	
			} else if (readmydata) {
				Debug.Log("going to call load data");
				LoadGameData(game);
			}
		}
		Debug.Log("opening saved game");
	}
	
	void SaveGame (ISavedGameMetadata game, byte[] savedData, TimeSpan totalPlaytime) {
		Debug.Log("save my game");
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
		SavedGameMetadataUpdate updatedMetadata = builder
		.WithUpdatedPlayedTime(totalPlaytime)
		.WithUpdatedDescription("Saved game at " + DateTime.Now.ToString())
		.Build();
		// The commit is asynchronous, and SavedGameWritten reports its outcome through textStatus.
		savedGameClient.CommitUpdate(game, updatedMetadata, savedData, SavedGameWritten);
		// tcap holds an ASCII rendering of the bytes just sent, or of the last bytes loaded.
		tcap= " saving "+System.Text.Encoding.ASCII.GetString(savedData);
	}

	/// <summary>
	/// Applies the last cloud bytes that loaded successfully to the player record; before any load
	/// it does nothing.
	/// </summary>
	public void SyncCloudDataToLocal () {
		Debug.Log("syncclouddatatolocal");
		if (byteArrFromCloud != null)
		{
			playerData.ByteToObject (byteArrFromCloud);
		}
	}
	
	public void SavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game) {
		if (status == SavedGameRequestStatus.Success)	{
			Debug.Log("saving to cloud++++++++++++++********************");
			textStatus= "Saving success";
		} else {
			Debug.Log("saving to cloud FAILED    ++++++++++++++********************");
			textStatus= "Saving failed";
		}
	}
	public string tcap;
	
	void LoadGameData(ISavedGameMetadata game) {
		Debug.Log("load my data");
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		savedGameClient.ReadBinaryData(game, SavedGameDataRead);
	}
	
	/// <summary>
	/// On success the bytes are kept for SyncCloudDataToLocal and are also passed at once to
	/// CompareLocalandCloudData. On failure the earlier bytes stay.
	/// </summary>
	public void SavedGameDataRead(SavedGameRequestStatus status, byte[] data) {
		if (status == SavedGameRequestStatus.Success)	{
			byteArrFromCloud = data;
			playerData.CompareLocalandCloudData(data);
			
			tcap= " loading  "+System.Text.Encoding.ASCII.GetString(data);
		} else {
			Debug.Log("LOAD to cloud FAILED++++++++++++++********************");
			textStatus= "Failed in loading";
		}
	}
	
	/// <summary>
	/// Builds a record for each side, using a fresh one when that side is null, and joins their
	/// serialized bytes with the local bytes first. It then loads the joined bytes back into the
	/// local record and returns its serialized form.
	/// </summary>
	public byte[] OnStateConflict (int slot, byte[] local, byte[] server) {
		meDataSerialization localData;
		if (local == null) {
			localData = new meDataSerialization();
		} else {
			playerData.ByteToObject(local);
			localData = playerData;
		}
		// Every meDataSerialization shares one record, so the local bytes are taken before the
		// server bytes are read into it.
		byte[] localBytes = localData.GetByteArray();
		meDataSerialization serverData ;
		if (server == null) {
			serverData = new meDataSerialization();
		} else {
			playerData.ByteToObject(server);
			serverData = playerData;
		}
		byte[] mergeArray = MergeByteArray(localBytes, serverData.GetByteArray());
		localData.ByteToObject(mergeArray);
		return localData.GetByteArray();
	}
	
	/// <summary>
	/// Joins the arrays with the local bytes first: 3 local and 5 server bytes give 8, and the
	/// server bytes start at index 3.
	/// </summary>
	private byte[] MergeByteArray (byte[] local, byte[] server) {
		var merge = new byte[local.Length + server.Length];
		System.Buffer.BlockCopy(local, 0, merge, 0, local.Length);
		System.Buffer.BlockCopy(server, 0, merge, local.Length, server.Length);
		return merge;
	}
}
