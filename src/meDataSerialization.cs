using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// The save record. Every instance shares the one playerInfo of the running game, so a copy made
/// elsewhere (the cloud controller's) reads and replaces the same progress the levels play with.
/// </summary>
public class meDataSerialization {

	/// <summary>
	/// Levels 0-8 by sub levels 0-3. A first run has level 0 and its sub level 0 unlocked.
	/// </summary>
	[Serializable]
	public class PlayerInfo {
		public bool isFullVersionUnlocked;
		public bool isMusicDisabled;
		public bool isSFXDisabled;
		public bool isRateMeCompleted;

		public bool isAchievementMasterOfGokulCompleted;
		public bool isAchievementMasterOfVrithawanCompleted;
		public bool isAchievementMasterOfMathuraCompleted;
		public bool isAchievement1000GemsCompleted;
		public bool isAchievement2500GemsCompleted;
		public bool isAchievement5000GemsCompleted;
		public bool isAchievement50EnemiesCompleted;
		public bool isAchievement125EnemiesCompleted;
		public bool isAchievement300EnemiesCompleted;
		public bool isAchievement30MoralsCompleted;
		public bool isAchievement100MoralsCompleted;
		public bool isAchievement200MoralsCompleted;

		public int levelNumberForRateMe;
		public int numberOfTimesMainMenuInvoked;
		public int totalGemsCollected;
		public int totalEnemiesKilled;
		public int totalMoralsCompleted;

		public bool[] isLevelLocked = new bool[9];
		public bool[] isAllFeatherCollectedForLevel = new bool[9];

		public bool[,] isSubLevelLocked = new bool[9, 4];
		public bool[,] isSubLevelCompleted = new bool[9, 4];
		public bool[,] isEnemiesFullyKilled = new bool[9, 4];
		public bool[,] isGemsFullyCollected = new bool[9, 4];
		public bool[,] isMoralsFullyCompleted = new bool[9, 4];

		public int[,] totalScore = new int[9, 4];
		public int[,] GemsCollected = new int[9, 4];
		public int[,] MoralsCollected = new int[9, 4];
		public int[,] EnemyKilled = new int[9, 4];
		public int[,] previousLevelScore = new int[9, 4];

		public PlayerInfo() {
			for (int i = 0; i < 9; i++) {
				isLevelLocked[i] = i != 0;
				for (int j = 0; j < 4; j++) {
					isSubLevelLocked[i, j] = i != 0 || j != 0;
				}
			}
		}

		/// <summary>
		/// The totals the achievements read are sums of the per sub level bests, and a level's
		/// feathers are all collected once each of its four sub levels has all three.
		/// </summary>
		public void UpdateTotals() {
			totalGemsCollected = totalEnemiesKilled = totalMoralsCompleted = 0;
			for (int i = 0; i < 9; i++) {
				isAllFeatherCollectedForLevel[i] = true;
				for (int j = 0; j < 4; j++) {
					totalGemsCollected += GemsCollected[i, j];
					totalEnemiesKilled += EnemyKilled[i, j];
					totalMoralsCompleted += MoralsCollected[i, j];
					if (!isEnemiesFullyKilled[i, j] || !isGemsFullyCollected[i, j] || !isMoralsFullyCompleted[i, j]) {
						isAllFeatherCollectedForLevel[i] = false;
					}
				}
			}
		}

		/// <summary>
		/// A level counts as completed once its fourth sub level is.
		/// </summary>
		public int NumberOfLevelsCompleted() {
			int count = 0;
			for (int i = 0; i < 9; i++) {
				if (isSubLevelCompleted[i, 3]) {
					count++;
				}
			}
			return count;
		}
	}

	static PlayerInfo record = new PlayerInfo();

	public PlayerInfo playerInfo {
		get { return record; }
		set { record = value; }
	}

	static string SavePath {
		get { return Path.Combine(Application.persistentDataPath, "playerInfo.dat"); }
	}

	public void Load() {
		if (File.Exists(SavePath)) {
			record = FromBytes(File.ReadAllBytes(SavePath));
			Debug.Log("Save loaded from " + SavePath);
		} else {
			record = new PlayerInfo();
			Debug.Log("No save yet: new player");
		}
		record.UpdateTotals();
	}

	public void Save() {
		record.UpdateTotals();
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllBytes(SavePath, GetByteArray());
		Debug.Log("Save written to " + SavePath);
	}

	public byte[] GetByteArray() {
		using (MemoryStream stream = new MemoryStream()) {
			new BinaryFormatter().Serialize(stream, record);
			return stream.ToArray();
		}
	}

	public void ByteToObject(byte[] bytes) {
		record = FromBytes(bytes);
	}

	/// <summary>
	/// Reads the cloud bytes into a record of their own and reports the completed levels of both;
	/// no cloud save yet (empty bytes) counts as none.
	/// </summary>
	public void CompareLocalandCloudData(byte[] cloudBytes) {
		mePlayerData.numberOfLevelsCompletedinCloudData =
			(cloudBytes == null || cloudBytes.Length == 0) ? 0 : FromBytes(cloudBytes).NumberOfLevelsCompleted();
		mePlayerData.numberofLevelsCompletedinLocalData = record.NumberOfLevelsCompleted();
		mePlayerData.comparisonCheckForDataCompleted = true;
	}

	public void UnlockAllSublevels() {
		for (int i = 0; i < 9; i++) {
			for (int j = 0; j < 4; j++) {
				record.isSubLevelLocked[i, j] = false;
			}
		}
	}

	static PlayerInfo FromBytes(byte[] bytes) {
		using (MemoryStream stream = new MemoryStream(bytes)) {
			return (PlayerInfo)new BinaryFormatter().Deserialize(stream);
		}
	}
}
