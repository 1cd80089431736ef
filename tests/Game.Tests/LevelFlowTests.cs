/*
 * Tests the running level's flow on PoisonousPootna sub-level one: ready, pause, resume, home,
 * restart, reaching the end, running out of energy and falling. The constructor installs a
 * Host.sceneLoaded hook that records every scene name loaded, in order, and builds a bare loading
 * screen whenever LoadingScreen loads. Run and RunToTheEnd build the scene and let a test add
 * objects before Activate; they then tap Ready and advance frames. Tests drive the level with taps
 * and frame counts, then check the game state, the player's position, what is shown and hidden,
 * the names loaded and the progress reloaded from disk.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using GS = meGameControllerBase.GameState;

public class LevelFlowTests : GameTest
{
    /// <summary>
    /// Scene names in load order, filled by the sceneLoaded hook; assertions compare the whole
    /// sequence.
    /// </summary>
    readonly List<string> loads = new List<string>();

    public LevelFlowTests()
    {
        Host.sceneLoaded = name =>
        {
            loads.Add(name);
            if (name != "LoadingScreen") return;
            // The loading screen object is built inactive and activated only after its continue
            // button and loading text are set, so its component starts with both in place.
            GameObject go = new GameObject("LoadingScreen");
            go.SetActive(false);
            meLoadingScreen screen = go.AddComponent<meLoadingScreen>();
            screen.continueButton = LevelScene.Child("Continue", go, Vector3.zero);
            screen.loadingText = LevelScene.Child("LoadingText", go, Vector3.zero);
            go.SetActive(true);
        };
    }

    static LevelScene Build()
    {
        return LevelScene.Build(meGameControllerBase.GameLevels.PoisonousPootna, meGameControllerBase.SubLevels.SubLevelOne);
    }

    /// <summary>Builds sub-level one with any extra objects, taps Ready and runs a second.</summary>
    static LevelScene Run(Action<LevelScene> extras = null)
    {
        LevelScene scene = Build();
        // Extras run before Activate, so anything they add or change is in place when the level's
        // components start.
        if (extras != null) extras(scene);
        scene.Activate();
        Host.Frame();
        scene.player.GetComponent<Animator>().Play("Run", 0);
        Tap(scene.readyButton);
        // Fifty frames after Ready, the run is under way.
        Host.Frames(50);
        return scene;
    }

    static void Tap(GameObject button) { LevelScene.Tap(button); }
    static float X(LevelScene scene) { return scene.player.transform.position.x; }
    /// <summary>
    /// The first of the pause button's HUD elements stands for the HUD that pausing hides.
    /// </summary>
    static GameObject Hud(LevelScene scene) { return scene.pauseButton.GetComponent<mePauseButton>().hudElements[0]; }

    [Fact]
    public void TappingReadyStartsTheRun()
    {
        LevelScene scene = Build();
        scene.Activate();
        // Without a tap the level stays in ReadyToStartLevel.
        Host.Frames(5);
        Assert.Equal(GS.ReadyToStartLevel, scene.level.presentGameState);
        float startX = X(scene);
        scene.player.GetComponent<Animator>().Play("Run", 0);
        Tap(scene.readyButton);
        Host.Frames(50);
        Assert.Empty(Host.exceptions);
        Assert.Equal(GS.StartLevel, scene.level.presentGameState);
        // After 50 frames the player has run more than 3 units, stands at y 0.5 and the ready
        // button is hidden.
        Assert.True(X(scene) > startX + 3, "x " + X(scene));
        Assert.Equal(0.5f, scene.player.transform.position.y, 2);
        Assert.False(scene.readyButton.activeSelf);
    }

    [Fact]
    public void TappingPauseFreezesTheLevel()
    {
        LevelScene scene = Run();
        Tap(scene.pauseButton);
        float x = X(scene);
        Host.Frames(20);
        Assert.Equal(GS.PauseLevel, scene.level.presentGameState);
        // Pausing sets the time scale to 0, so the player's x stays the same over 20 frames.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(x, X(scene));
        Assert.True(scene.pauseScreen.activeSelf);
        Assert.False(scene.pauseButton.activeSelf);
        Assert.False(Hud(scene).activeSelf);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void ResumeReturnsToTheRun()
    {
        LevelScene scene = Run();
        Tap(scene.pauseButton);
        Tap(scene.resume.gameObject);
        float x = X(scene);
        Host.Frames(20);
        Assert.Equal(GS.StartLevel, scene.level.presentGameState);
        Assert.Equal(1f, Time.timeScale);
        // Once resumed, the time scale is back to 1 and the player moves more than a unit in 20
        // frames.
        Assert.True(X(scene) > x + 1, "x " + X(scene));
        Assert.False(scene.pauseScreen.activeSelf);
        Assert.True(scene.pauseButton.activeSelf && Hud(scene).activeSelf);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void HomeFromThePauseScreenGoesThroughTheLoadingScreenToTheMenu()
    {
        LevelScene scene = Run();
        Tap(scene.pauseButton);
        Tap(scene.home.gameObject);
        // A single tap on home loads LoadingScreen and then MainMenu. The loading screen is gone
        // afterwards, the player data object survives and the time scale is back to 1.
        Assert.Equal(new[] { "LoadingScreen", "MainMenu" }, loads);
        Assert.Null(UnityEngine.Object.FindObjectOfType<meLoadingScreen>());
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<mePlayerData>());
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void RestartFromThePauseScreenReloadsTheSubLevel()
    {
        LevelScene scene = Run();
        Tap(scene.pauseButton);
        Tap(scene.restart.gameObject);
        // Restart reloads the sub-level directly, with no loading screen in between.
        Assert.Equal(new[] { "PoisonousPootna_1" }, loads);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void PauseHeldDownPausesOnceAndWorksAgainAfterResume()
    {
        LevelScene scene = Run();
        Vector2 pause = LevelScene.ScreenPoint(scene.pauseButton.transform.position);
        // The touch begins, then stays stationary for 10 frames and is released when the touches
        // are cleared. The level must pause once and not toggle back to running while the touch is
        // held.
        LevelScene.Touch(pause, TouchPhase.Began);
        Host.Frame();
        LevelScene.Touch(pause, TouchPhase.Stationary);
        Host.Frames(10);
        Host.touches.Clear();
        Host.Frame();
        Assert.Equal(GS.PauseLevel, scene.level.presentGameState);
        Tap(scene.resume.gameObject);
        Host.Frames(10);
        Assert.Equal(GS.StartLevel, scene.level.presentGameState);
        // After a resume, a single tap on pause must work again.
        Tap(scene.pauseButton);
        Assert.Equal(GS.PauseLevel, scene.level.presentGameState);
        Assert.True(scene.pauseScreen.activeSelf);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void PausedBeforeReadyTheReadyButtonIsDeadAndResumeReturnsToReady()
    {
        LevelScene scene = Build();
        scene.Activate();
        Host.Frame();
        scene.player.GetComponent<Animator>().Play("Run", 0);
        Tap(scene.pauseButton);
        // While paused, the ready tap is ignored and the ready button's renderer is off. Resuming
        // returns to ReadyToStartLevel and turns it back on.
        Tap(scene.readyButton);
        Assert.Equal(GS.PauseLevel, scene.level.presentGameState);
        Assert.False(scene.level.startTheLevel);
        Assert.False(scene.readyButton.GetComponent<Renderer>().enabled);
        Tap(scene.resume.gameObject);
        Assert.Equal(GS.ReadyToStartLevel, scene.level.presentGameState);
        Assert.True(scene.readyButton.GetComponent<Renderer>().enabled);
        float x = X(scene);
        Tap(scene.readyButton);
        Host.Frames(30);
        Assert.Equal(GS.StartLevel, scene.level.presentGameState);
        Assert.True(X(scene) > x + 1, "x " + X(scene));
        Assert.Empty(Host.exceptions);
    }

    /// <summary>
    /// Same as Run, with an end-of-level trigger at x 20 added after the caller's extras.
    /// </summary>
    static LevelScene RunToTheEnd(Action<LevelScene> extras = null)
    {
        return Run(s =>
        {
            if (extras != null) extras(s);
            GameObject end = s.Root("EndOfLevel", new Vector3(20, 0.5f, 0));
            end.AddComponent<BoxCollider>().isTrigger = true;
            end.AddComponent<meEndOfLevelTrigger>();
        });
    }

    /// <summary>
    /// The text of the score HUD's TextMesh, compared with the level's total score.
    /// </summary>
    static string ScoreText(LevelScene scene) { return scene.scoreHud.GetComponent<TextMesh>().text; }

    /// <summary>
    /// Reads a new meDataSerialization from the save folder, so the checks see what was saved
    /// rather than the in-memory data.
    /// </summary>
    static meDataSerialization.PlayerInfo Saved()
    {
        meDataSerialization saved = new meDataSerialization();
        saved.Load();
        return saved.playerInfo;
    }

    [Fact]
    public void ReachingTheEndShowsTheScoreSavesTheSubLevelAndContinuesToTheNext()
    {
        LevelScene scene = RunToTheEnd();
        // mePlayerData.Start unlocks every sub-level; lock the next one to see the level unlock it.
        scene.playerData.playerData.playerInfo.isSubLevelLocked[0, 1] = true;
        // One hundred frames reach the end: the player and pause button are hidden and the stats
        // screen is shown.
        Host.Frames(100);
        Assert.Equal(GS.EndLevel, scene.level.presentGameState);
        Assert.False(scene.player.activeSelf || scene.pauseButton.activeSelf);
        Assert.True(scene.statsScreen.activeSelf);
        Assert.True(scene.level.totalScore > 0);
        // The shown score is still counting up at first and matches the total only after 150 more
        // frames.
        Assert.NotEqual(scene.level.totalScore.ToString(), ScoreText(scene));
        Host.Frames(150);
        Assert.Equal(scene.level.totalScore.ToString(), ScoreText(scene));
        Assert.True(scene.scoreHud.highScoreTag.activeSelf);
        // Finishing saves the sub-level as completed, unlocks the next one and stores the score.
        // Continue then loads LoadingScreen followed by PoisonousPootna_2.
        Assert.True(Saved().isSubLevelCompleted[0, 0]);
        Assert.False(Saved().isSubLevelLocked[0, 1]);
        Assert.Equal(scene.level.totalScore, Saved().totalScore[0, 0]);
        Tap(scene.continueButton.gameObject);
        Assert.Equal(new[] { "LoadingScreen", "PoisonousPootna_2" }, loads);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void FinishingBelowTheBestScoreKeepsTheBestAndShowsNoHighScoreTag()
    {
        LevelScene scene = RunToTheEnd();
        // A best score of 99999 is placed in memory before the end, so this run scores below it.
        // The saved best stays 99999 and the high-score tag stays hidden.
        scene.playerData.playerData.playerInfo.totalScore[0, 0] = 99999;
        Host.Frames(250);
        Assert.Equal(scene.level.totalScore.ToString(), ScoreText(scene));
        Assert.False(scene.scoreHud.highScoreTag.activeSelf);
        Assert.True(Saved().isSubLevelCompleted[0, 0]);
        Assert.Equal(99999, Saved().totalScore[0, 0]);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void RunningOutOfEnergyStopsThePlayerAndRestartsTheSubLevel()
    {
        LevelScene scene = Run();
        // A negative decrement factor drains the energy within the first 60 frames, and the level
        // goes to StopLevel.
        scene.health.healthDecrementFactor = -100;
        Host.Frames(60);
        Assert.Equal(GS.StopLevel, scene.level.presentGameState);
        float x = X(scene);
        Host.Frames(10);
        // The player no longer moves, nothing has loaded yet, and 130 frames later the sub-level
        // is reloaded.
        Assert.Equal(x, X(scene));
        Assert.False(scene.pauseButton.activeSelf);
        Assert.Empty(loads);
        Host.Frames(130);
        Assert.Equal(new[] { "PoisonousPootna_1" }, loads);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void FallingIntoTheEndOfGameTriggerRestartsTheSubLevel()
    {
        GameObject fallScreen = null;
        LevelScene scene = Run(s =>
        {
            // The ground collider is cut to 30 units wide so the runner runs off its end. The pit
            // trigger, centred at (40, -10) and 60 by 10 in size, catches the player below the
            // ground.
            s.ground.GetComponent<BoxCollider>().size = new Vector3(30, 1, 10);
            GameObject pit = s.Root("Pit", new Vector3(40, -10, 0));
            BoxCollider box = pit.AddComponent<BoxCollider>();
            box.size = new Vector3(60, 10, 10);
            box.isTrigger = true;
            fallScreen = LevelScene.Child("FallScreen", pit, Vector3.zero);
            fallScreen.SetActive(false);
            pit.AddComponent<meEndOfGameTrigger>().loadingScreenObj = fallScreen;
        });
        Host.Frames(100);
        // Falling into the pit sets Restart and shows the fall screen while the player is below y
        // -4. The sub-level reloads within the next 30 frames.
        Assert.Equal(GS.Restart, scene.level.presentGameState);
        Assert.True(fallScreen.activeSelf);
        Assert.True(scene.player.transform.position.y < -4);
        Host.Frames(30);
        Assert.Equal(new[] { "PoisonousPootna_1" }, loads);
        Assert.Empty(Host.exceptions);
    }

    // A level scene started on its own, without the first scene's player data: the level comes from the inspector.
    static void WithoutPlayerData(LevelScene scene)
    {
        // With no player data to supply it, the level is set here. The frame after Destroy lets
        // the player data object actually go before the test goes on.
        scene.level.presentLevel = meGameControllerBase.GameLevels.PoisonousPootna;
        UnityEngine.Object.Destroy(scene.playerData.gameObject);
        Host.Frame();
    }

    [Fact]
    public void WithoutPlayerDataTheLevelStillEnds()
    {
        // The end and the score display must still work without player data.
        LevelScene scene = RunToTheEnd(WithoutPlayerData);
        Host.Frames(250);
        Assert.Equal(GS.EndLevel, scene.level.presentGameState);
        Assert.Equal(scene.level.totalScore.ToString(), ScoreText(scene));
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void WithoutPlayerDataRunningOutOfEnergyStillRestarts()
    {
        LevelScene scene = Run(WithoutPlayerData);
        scene.health.healthDecrementFactor = -100;
        // Running out of energy without player data must still reload sub-level one, with no
        // exceptions.
        Host.Frames(200);
        Assert.Empty(Host.exceptions);
        Assert.Equal(new[] { "PoisonousPootna_1" }, loads);
    }
}
