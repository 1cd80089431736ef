/*
 * Checks the player's saved record across starts: first-start defaults, a setting saved on quit
 * and read back after a host reset, merging with a cloud slot, achievements reported at sign-in,
 * and resolution of a save conflict. Each test builds its own player data object through
 * StartGame, and FreshStart resets the host while keeping the same save folder, so only files on
 * disk carry over, as on a second start of the game. Cloud and achievement checks run against the
 * Play Games platform the host exposes.
 */
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    /// <summary>
    /// Built inactive so the analytics reference is set before the component is activated, then one
    /// frame lets it load the record.
    /// </summary>
    mePlayerData StartGame()
    {
        GameObject go = new GameObject("PlayerData");
        go.SetActive(false);
        mePlayerData data = go.AddComponent<mePlayerData>();
        data.googleanalytic = go.AddComponent<GoogleAnalyticsV3>();
        go.SetActive(true);
        Host.Frame();
        return data;
    }

    void FreshStart()
    {
        Host.Reset();
        // Reset clears the host, so the save folder has to be set again for the next start to find
        // the same files.
        Host.persistentDataPath = saveFolder;
    }

    [Fact]
    public void FirstStartHasOnlyLevelZeroPlayable()
    {
        meDataSerialization.PlayerInfo info = StartGame().playerData.playerInfo;
        Assert.False(info.isLevelLocked[0]);
        // Levels 1 to 8 start locked; only level 0 can be played.
        for (int i = 1; i < 9; i++) Assert.True(info.isLevelLocked[i]);
        Assert.False(info.isMusicDisabled || info.isSFXDisabled || info.isFullVersionUnlocked);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void SettingSavedOnQuitIsThereAfterAFreshStart()
    {
        StartGame().playerData.playerInfo.isMusicDisabled = true;
        Host.Quit();
        FreshStart();
        StartGame();
        Host.Frame();
        Assert.True(mePlayerData.isMusicDisabled);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void CloudSaveWithMoreLevelsReplacesTheLocalRecord()
    {
        mePlayerData game = StartGame();
        game.AuthenticateGPSUser();
        // Completing sub level 3 of levels 0 and 1 counts as two completed levels in the cloud
        // copy.
        game.playerData.playerInfo.isSubLevelCompleted[0, 3] = true;
        game.playerData.playerInfo.isSubLevelCompleted[1, 3] = true;
        game.playerData.playerInfo.isLevelLocked[2] = false;
        game.SaveDataToCloud();

        // Another device: the cloud slot is there, the local save is not.
        FreshStart();
        // Deleting the local file leaves only the cloud slot, as on another device.
        File.Delete(Path.Combine(saveFolder, "playerInfo.dat"));
        game = StartGame();
        Assert.True(game.playerData.playerInfo.isLevelLocked[2]);
        game.AuthenticateGPSUser();
        // Cleared first, so the assert below shows this load ran the comparison.
        mePlayerData.comparisonCheckForDataCompleted = false;
        game.LoadDataFromCloud();
        Assert.True(mePlayerData.comparisonCheckForDataCompleted);
        Assert.Equal(2, mePlayerData.numberOfLevelsCompletedinCloudData);
        Assert.Equal(0, mePlayerData.numberofLevelsCompletedinLocalData);
        // The cloud record has more completed levels than the local one (2 to 0), so the merge
        // adopts it.
        game.CompareAndMergeData();
        Assert.False(game.playerData.playerInfo.isLevelLocked[2]);
        Assert.True(game.playerData.playerInfo.isSubLevelCompleted[1, 3]);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void NoCloudSaveYetCountsAsNoLevelsAndUploadsTheLocalRecord()
    {
        mePlayerData game = StartGame();
        game.playerData.playerInfo.isSubLevelCompleted[0, 3] = true;
        game.AuthenticateGPSUser();
        // Set to 5 beforehand so the assert shows that loading with no cloud slot resets it to 0.
        mePlayerData.numberOfLevelsCompletedinCloudData = 5;
        game.LoadDataFromCloud();
        Assert.Equal(0, mePlayerData.numberOfLevelsCompletedinCloudData);
        Assert.Equal(1, mePlayerData.numberofLevelsCompletedinLocalData);
        game.CompareAndMergeData();
        // With local at 1 and cloud at 0, the merge writes the local record to the cloud save
        // file.
        Assert.True(File.Exists(Path.Combine(saveFolder, "SaveKrishnaRun.savedgame")));
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void SavedGemsAndFeathersReportTheirAchievementsOnceSignedIn()
    {
        meDataSerialization save = new meDataSerialization();
        save.Load();
        // 500 and 300 gems in two places add up to the 800 checked after sign-in.
        save.playerInfo.GemsCollected[0, 0] = 500;
        save.playerInfo.GemsCollected[4, 2] = 300;
        for (int i = 0; i < 3; i++)
            for (int j = 0; j < 4; j++)
                save.playerInfo.isEnemiesFullyKilled[i, j] = save.playerInfo.isGemsFullyCollected[i, j] = save.playerInfo.isMoralsFullyCompleted[i, j] = true;
        // Level 3 gets only sub level 0, so it must not count as fully collected.
        save.playerInfo.isGemsFullyCollected[3, 0] = save.playerInfo.isEnemiesFullyKilled[3, 0] = save.playerInfo.isMoralsFullyCompleted[3, 0] = true;
        save.Save();

        mePlayerData game = StartGame();
        Host.Frames(2);
        // No achievements are reported before sign-in.
        Assert.Empty(PlayGamesPlatform.Instance.reportedAchievements);
        game.AuthenticateGPSUser();
        Host.Frames(2);
        Assert.Equal(800, game.playerData.playerInfo.totalGemsCollected);
        Assert.Contains(mePlayerData.gpsController.achievement_Collect800Gems, PlayGamesPlatform.Instance.reportedAchievements);
        Assert.Contains(mePlayerData.gpsController.achievement_AllFeatherVillage, PlayGamesPlatform.Instance.reportedAchievements);
        Assert.False(game.playerData.playerInfo.isAllFeatherCollectedForLevel[3]);
        // 800 gems fall short of the 2000 achievement.
        Assert.DoesNotContain(mePlayerData.gpsController.achievement_Collected2000Gems, PlayGamesPlatform.Instance.reportedAchievements);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void SavedGameConflictKeepsTheLocalProgress()
    {
        mePlayerData game = StartGame();
        game.playerData.playerInfo.isLevelLocked[4] = false;
        byte[] local = game.playerData.GetByteArray();
        // A fresh record's bytes stand for the other side of the conflict.
        game.playerData.playerInfo = new meDataSerialization.PlayerInfo();
        byte[] merged = mePlayerData.gpsController.OnStateConflict(0, local, game.playerData.GetByteArray());
        // Reset again so the check below reads only what the merged bytes restore.
        game.playerData.playerInfo = new meDataSerialization.PlayerInfo();
        game.playerData.ByteToObject(merged);
        Assert.False(game.playerData.playerInfo.isLevelLocked[4]);
        Assert.Empty(Host.exceptions);
    }
}
