/*
 * Tests the menu scenes (main menu, level grid, sub-level screen and loading screen) with
 * simulated touches and mouse clicks through Host. Boot makes the first scene's persistent objects
 * and loads a scene. Build, set as Host.sceneLoaded, then makes that scene's objects and records
 * every named object in ui, so tests can find it, tap it and check whether it is shown. Saved
 * stores a chosen progress record before Boot. Restart resets Host and boots again on the same
 * save folder, to check what was kept. Assertions read printed log lines, reported achievements,
 * loaded scene names and Host.exceptions.
 */
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using BA = meMenuButtonManager.ButtonAction;
using OB = meButtonHandler.TypeOfOptionButton;

/// <summary>The menu scenes, built after the first scene's persistent objects, tapped through Host.touches.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Keyed by object name. Make overwrites an entry when a scene is rebuilt, so after a reload
    /// each name points at the new object.
    /// </summary>
    readonly Dictionary<string, GameObject> ui = new Dictionary<string, GameObject>();
    /// <summary>
    /// Toggle meshes; tests compare them by reference with Assert.Same.
    /// </summary>
    readonly Mesh on = new Mesh(), off = new Mesh();
    mePlayerData data;

    meDataSerialization.PlayerInfo Info => data.playerData.playerInfo;
    /// <summary>
    /// Looked up by name on every use, so after a reload these return whichever object now carries
    /// the name.
    /// </summary>
    AudioSource Music => GameObject.Find("BackgroundMusic").GetComponent<AudioSource>();
    AudioSource Click => GameObject.Find("ButtonAudio").GetComponent<AudioSource>();
    /// <summary>
    /// activeInHierarchy is false when any parent is inactive, so a button under a hidden layout
    /// counts as not shown.
    /// </summary>
    bool Shown(string name) => ui[name].activeInHierarchy;
    static List<string> Reported => PlayGamesPlatform.Instance.reportedAchievements;
    /// <summary>
    /// Runs three frames after the load, so the new scene's objects get past their first updates
    /// before the test goes on.
    /// </summary>
    static void Load(string scene) { Application.LoadLevel(scene); Host.Frames(3); }

    // A save left by an earlier run: levels 0..unlocked-1 open, sub level 4 of doneLevel done.
    void Saved(int unlocked, int doneLevel = -1, bool full = false)
    {
        // Must run before Boot, since the player data reads the save while it starts up.
        var p = new meDataSerialization.PlayerInfo { isFullVersionUnlocked = full };
        for (int i = 0; i < unlocked; i++) p.isLevelLocked[i] = false;
        if (doneLevel >= 0) p.isSubLevelCompleted[doneLevel, 3] = true;
        new meDataSerialization { playerInfo = p }.Save();
    }

    // The first scene's persistent objects (as example/Program.cs), then a menu scene, loaded once
    // mePlayerData.Start has loaded the save that meMenuOptionsController.Awake reads.
    void Boot(string scene = "MainMenu")
    {
        // From now on every Load builds the loaded scene's objects through Build.
        Host.sceneLoaded = Build;
        var pd = new GameObject("PlayerData");
        // Kept inactive until its analytics component is assigned, then switched on before the
        // other persistent objects exist.
        pd.SetActive(false);
        data = pd.AddComponent<mePlayerData>();
        data.googleanalytic = pd.AddComponent<GoogleAnalyticsV3>();
        pd.SetActive(true);
        new GameObject("AdmobController").AddComponent<meAdmobController>();
        new GameObject("BackgroundMusic").AddComponent<meDebugButton>().backGroundMusicClip = new AudioClip();
        new GameObject("ButtonAudio").AddComponent<meButtonAudioHandler>();
        Load(scene);
    }

    /// <summary>
    /// Host.Reset clears the run. persistentDataPath is set back to saveFolder so the same save is
    /// read again.
    /// </summary>
    void Restart(string scene = "MainMenu") { Host.Reset(); Host.persistentDataPath = saveFolder; Boot(scene); }

    void Build(string scene)
    {
        // Level scene names contain an underscore (such as StorkyBakasur_2); nothing is built for
        // them.
        if (scene.Contains("_")) return; // a level: not needed here
        // The camera stands at z -10, facing the objects built at z 0, so their world points map
        // onto the screen.
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        var root = new GameObject(scene);
        // The root is built inactive and switched on at the end, so the scene's components start
        // only once all fields are wired.
        root.SetActive(false);
        if (scene == "MainMenu") Menu(root);
        else if (scene == "Levels") Grid(root);
        else if (scene == "SubLevelScreen")
            for (int j = 0; j < 4; j++)
            {
                // x = 2j - 3 places the four buttons at -3, -1, 1 and 3.
                var sub = Btn("Sub" + j, root, 2 * j - 3, 0, BA.SubLevel).gameObject.AddComponent<meLevelsButtonHandler>();
                sub.isSubLevelButtons = true; sub.subLevelNumber = j;
            }
        else
        {
            // Any other scene name, such as LoadingScreen, gets the loading screen.
            var loading = root.AddComponent<meLoadingScreen>();
            loading.continueButton = Make("Continue", root);
            loading.loadingText = Make("LoadingText", root);
        }
        root.SetActive(true);
    }

    void Menu(GameObject root)
    {
        var rate = root.AddComponent<meRateMeController>();
        rate.menuLayout = Make("MenuLayout", root);
        // The rate window starts hidden.
        rate.rateMeWindow = Make("RateMeWindow", root, 0, 0, false);
        rate.buyButton = Make("BuyButton", root, 0, 5);
        Btn("RateNow", rate.rateMeWindow, -2, -4, BA.RateNow).rateMeController = rate;
        Btn("RateLater", rate.rateMeWindow, 2, -4, BA.RateLater).rateMeController = rate;
        root.AddComponent<meMainMenu>().rateMeController = rate;
        var o = root.AddComponent<meMenuOptionsController>();
        o.optionsLayout = Make("OptionsLayout", root, 0, 0, false);
        var options = Btn("Options", rate.menuLayout, -8, 4, BA.Options);
        options.optionsLayout = o.optionsLayout;
        o.optionsButton = options.gameObject;
        o.primaryButtonLayout = rate.menuLayout; o.buyButton = rate.buyButton; o.rateMeScreen = rate.rateMeWindow;
        o.gameCentreLayout = Make("GameCentre", rate.menuLayout);
        o.musicOn = o.soundOn = on; o.musicClose = o.soundClose = off;
        OB[] kinds = { OB.Music, OB.SFX, OB.Rate, OB.Facebook, OB.Twitter, OB.Pritedor };
        // The six option buttons land at x -6, -4, -2, 0, 2 and 4.
        for (int i = 0; i < kinds.Length; i++) Option(kinds[i], o.optionsLayout, 2 * i - 6, 0);
        Option(OB.Achievement, o.gameCentreLayout, 6, 4);
        Option(OB.LeaderBoard, o.gameCentreLayout, 8, 4);
        // These lookups need the loop above to have run first, since Option registers each button
        // under its enum name.
        o.musicButton = ui["Music"]; o.sfxButton = ui["SFX"];
        o.cloudMessageScreen = Make("CloudMessage", root, 0, 0, false);
        Btn("Cloud", o.gameCentreLayout, 4, 4, BA.CloudMessage).optionsController = o;
        Btn("Sync", o.cloudMessageScreen, 4, 4, BA.CloudSync).optionsController = o;
        Btn("Close", o.cloudMessageScreen, -4, -4, BA.CloudClose).optionsController = o;
    }

    void Grid(GameObject root)
    {
        var grid = root.AddComponent<meMenuLevelDisplay>();
        // Nine level buttons at x -8 to 8, all marked locked at build time. Their key children
        // start hidden.
        for (int i = 0; i < 9; i++)
        {
            var level = Make("Level" + i, root, 2 * i - 8, 2);
            level.AddComponent<BoxCollider>();
            var b = level.AddComponent<meLevelsButtonHandler>();
            b.levelNumber = i; b.isLocked = true;
            b.greyOutButton = Make("Grey" + i, level);
            b.lockButton = Make("Lock" + i, level);
            level.AddComponent<meLevelFullyCompletedHandler>().KeytoUnlock = Make("Key" + i, level, 0, 0, false);
        }
        grid.LevelUnlock = Make("Unlock", root);
        var keys = grid.LevelUnlock.AddComponent<KeyandLocks>();
        keys.levelDisplay = grid;
        keys.msgScreen = Make("Message", grid.LevelUnlock, 0, 0, false);
        Btn("Confirm", keys.msgScreen, -2, -4, BA.UnlockConfirm).keyandLocks = keys;
        Btn("Cancel", keys.msgScreen, 2, -4, BA.UnlockCancel).keyandLocks = keys;
    }

    GameObject Make(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.SetActive(active);
        g.transform.parent = parent.transform;
        g.transform.position = new Vector3(x, y, 0);
        // The assignment also returns the object.
        return ui[name] = g;
    }

    meMenuButtonManager Btn(string name, GameObject parent, float x, float y, BA action)
    {
        GameObject g = Make(name, parent, x, y);
        g.AddComponent<BoxCollider>();
        var b = g.AddComponent<meMenuButtonManager>();
        b.presentAction = action;
        return b;
    }

    void Option(OB kind, GameObject parent, float x, float y)
    {
        // The enum name becomes the object name, which is why ui["Music"] and ui["SFX"] work.
        GameObject g = Make(kind.ToString(), parent, x, y);
        g.AddComponent<BoxCollider>();
        g.AddComponent<MeshFilter>();
        g.AddComponent<meButtonHandler>().presentOption = kind;
    }

    // Touches a world point's screen point (through Camera.main) for some frames.
    void Press(Vector3 world, int frames = 1)
    {
        // Adds a touch without clearing earlier ones. The touch is a default Touch, so its phase
        // is Began.
        Vector3 v = Camera.main.WorldToViewportPoint(world);
        Host.touches.Add(new Touch { position = new Vector2(v.x * Screen.width, v.y * Screen.height) });
        Host.Frames(frames);
    }

    /// <summary>
    /// Clears all touches, then runs two frames so the release is seen.
    /// </summary>
    void Release() { Host.touches.Clear(); Host.Frames(2); }

    void Tap(Vector3 world, int frames = 1) { Press(world, frames); Release(); }
    void Tap(string name, int frames = 1) => Tap(At(name), frames);
    Vector3 At(string name) => ui[name].transform.position;

    [Fact]
    public void MainMenuStartShowsAdLogsScreenAndOpensRateWindow()
    {
        // Level 2's last sub level is done, and the tests below expect the rate window to open at
        // boot here.
        Saved(3, doneLevel: 2);
        Boot();
        // The ad provider logs both a request and a show, and analytics logs the main-menu screen.
        Assert.Contains("SponsorPay: interstitial requested", Printed);
        Assert.Contains("SponsorPay: interstitial shown", Printed);
        Assert.Contains("GoogleAnalytics: screen \"Main Menu\"", Printed);
        Assert.True(Shown("RateMeWindow") && !Shown("MenuLayout"));
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void FullVersionGetsNoAdAndRateWindowWaitsForTheStoredLevel()
    {
        // Same save but full version and only level 1 done: no ad is shown and the rate window
        // stays closed.
        Saved(3, doneLevel: 1, full: true);
        Boot();
        Assert.DoesNotContain("interstitial shown", Printed);
        Assert.True(!Shown("RateMeWindow") && Shown("MenuLayout"));
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void MusicAndSoundTogglesAreSavedAndMuteTheMusic()
    {
        Boot();
        Assert.True(Music.isPlaying && !Music.mute);
        Tap("Options");
        Assert.True(Click.isPlaying);
        Tap("Music");
        Tap("SFX");
        Assert.True(Music.mute);

        // After Restart both toggles must come back from the save, with their off meshes and no
        // music.
        Restart();
        Assert.True(Info.isMusicDisabled && Info.isSFXDisabled);
        Assert.Same(off, ui["Music"].GetComponent<MeshFilter>().sharedMesh);
        Assert.Same(off, ui["SFX"].GetComponent<MeshFilter>().sharedMesh);
        Assert.False(Music.isPlaying);
        Tap("Options");
        Assert.False(Click.isPlaying); // sound effects off: the buttons click no more
        Tap("Music");
        Assert.True(!Info.isMusicDisabled && Music.isPlaying && !Music.mute);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void LinkButtonsOpenTheirUrlsAndReportAchievements()
    {
        Boot();
        // The user signs in first so the link taps can report achievements.
        Social.localUser.Authenticate(_ => { });
        Tap("Options");
        Tap("Facebook");
        Tap("Twitter");
        Tap("Pritedor");
        Assert.Contains("OpenURL: https://social.example/game-page", Printed);
        Assert.Contains("OpenURL: https://microblog.example/game-page", Printed);
        Assert.Contains("OpenURL: https://store.example/developer?id=Studio", Printed);
        var gps = mePlayerData.gpsController;
        // Exactly these two achievements, in this order, are reported by the three link taps.
        Assert.Equal(new[] { gps.achievement_LikeKrishnaGame, gps.achievement_MoreFromPritedor }, Reported);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void AchievementsAndLeaderboardButtonsSignInThenShowTheUi()
    {
        Boot();
        Tap("Achievement");
        Assert.True(Social.localUser.authenticated);
        Assert.Contains("PlayGamesPlatform: achievements UI", Printed);

        Restart();
        // After Restart the user is signed out again, so the LeaderBoard tap must sign in by
        // itself.
        Assert.False(Social.localUser.authenticated);
        Tap("LeaderBoard");
        Assert.True(Social.localUser.authenticated);
        Assert.Contains("PlayGamesPlatform: leaderboard UI", Printed);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void CloudButtonsSignInOpenTheMessageCloseItAndSync()
    {
        Saved(2);
        Boot();
        // The file the Sync step is expected to write under the save folder.
        string slot = System.IO.Path.Combine(saveFolder, "SaveKrishnaRun.savedgame");
        Tap("Cloud"); // signed out: this tap only signs in
        Assert.True(Social.localUser.authenticated && !Shown("CloudMessage"));
        Press(At("Cloud"), 3); // Sync appears under the held finger and waits for a new touch
        Assert.True(Shown("CloudMessage") && !Shown("MenuLayout") && mePlayerData.comparisonCheckForDataCompleted);
        Release();
        Tap("Close");
        Assert.True(!Shown("CloudMessage") && Shown("MenuLayout") && !System.IO.File.Exists(slot));
        Tap("Cloud");
        Press(At("Sync"));
        Assert.True(System.IO.File.Exists(slot)); // no cloud levels: the local record is uploaded
        Release();
        Assert.True(Shown("MenuLayout") && !Shown("CloudMessage")); // the main menu was loaded anew
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void RateNowOpensTheStoreReportsAndEndsThePrompt()
    {
        Saved(3, doneLevel: 2);
        Boot();
        Social.localUser.Authenticate(_ => { });
        Tap("RateNow");
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID", Printed);
        Assert.Contains(mePlayerData.gpsController.achievement_RateKrishna, Reported);
        Assert.True(!Shown("RateMeWindow") && Shown("MenuLayout"));

        // Restart then reads the save, showing that isRateMeCompleted was kept.
        Host.Quit();
        Restart();
        Assert.True(Info.isRateMeCompleted);
        Assert.False(Shown("RateMeWindow"));
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void RateLaterClosesTheWindowAndWaitsForTheNextLevel()
    {
        Saved(3, doneLevel: 2);
        Boot();
        Tap("RateLater");
        Assert.True(!Shown("RateMeWindow") && Shown("MenuLayout"));
        // One past the stored done level 2.
        Assert.Equal(3, Info.levelNumberForRateMe);

        Load("MainMenu"); // back to the main menu
        Assert.False(Shown("RateMeWindow"));
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void RateLaterAtTheLastLevelWrapsToTheFirst()
    {
        Saved(9, doneLevel: 8);
        Boot();
        Assert.True(Shown("RateMeWindow"));
        Tap("RateLater");
        // Done level 8 is the last of the nine levels, so the next one wraps to 0.
        Assert.Equal(0, Info.levelNumberForRateMe);

        Load("MainMenu"); // back to the main menu
        Assert.Empty(Host.exceptions);
        Assert.False(Shown("RateMeWindow"));
    }

    [Fact]
    public void OptionsButtonActsOncePerTouchAndTheRatePageClearsIt()
    {
        Boot();
        // A touch held two frames still counts once: Options opens and does not close again.
        Tap("Options", 2);
        Assert.True(Shown("OptionsLayout"));
        Tap("Music", 2);
        Assert.True(Info.isMusicDisabled);
        Tap("Options");
        Assert.False(Shown("OptionsLayout"));
        Tap("Options");
        Tap("Rate");
        Assert.True(Shown("RateMeWindow"));
        Assert.False(Shown("OptionsLayout") || Shown("MenuLayout") || Shown("BuyButton"));
        // The Rate page clears the Options button's clicked flag, so a later tap opens the options
        // again.
        Assert.False(ui["Options"].GetComponent<meMenuButtonManager>().isButtonClicked);
        Tap("RateLater");
        Assert.True(Shown("MenuLayout") && Shown("BuyButton"));
        Tap("Options");
        Assert.True(Shown("OptionsLayout"));
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void LevelGridUncoversUnlockedLevelsKeysTheNextAndOpensSubLevels()
    {
        Saved(3);
        Boot("Levels");
        for (int i = 0; i < 9; i++)
        {
            // With three levels unlocked, levels 3 to 8 are greyed out and only level 3 shows its
            // key.
            Assert.Equal(i > 2, Shown("Grey" + i));
            Assert.Equal(i == 3, Shown("Key" + i));
        }
        Tap("Level2");
        Assert.Equal("SubLevelScreen", Application.loadedLevelName);
        Assert.Equal(2, data.levelNumber);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void KeyConfirmUnlocksAndSavesTheNextLevel()
    {
        Boot("Levels");
        // With no save, Level1 is locked but next in line, so the tap asks to unlock it.
        Tap("Level1");
        Assert.True(Shown("Message"));
        Tap("Confirm");
        Assert.True(!Shown("Message") && !Shown("Grey1") && !Shown("Key1") && Shown("Key2"));

        Restart("Levels");
        Assert.False(Info.isLevelLocked[1] || Shown("Grey1"));
        Assert.True(Shown("Key2"));
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void LockedLevelsOpenOnlyTheNextKeyAndALevelLoadsOnRelease()
    {
        Boot("Levels");
        // Level4 is not next in line, so the tap shows no unlock message.
        Tap("Level4");
        Assert.False(Shown("Message"));
        Tap("Level1");
        Assert.True(Shown("Message"));
        Tap("Cancel");
        Assert.False(Shown("Message") || !Shown("Grey1") || !Info.isLevelLocked[1]);

        // Held for three frames the scene stays Levels; the load happens only on release.
        Press(At("Level0"), 3);
        Assert.Equal("Levels", Application.loadedLevelName);
        Release();
        Assert.Equal("SubLevelScreen", Application.loadedLevelName);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void SubLevelOpensTheLoadingScreenWhichLoadsTheLevel()
    {
        Saved(3);
        Boot("Levels");
        Tap("Level2");
        // Pressing a sub level loads the loading screen at once. Releasing then loads the level,
        // which Build skips.
        Press(At("Sub1"));
        Assert.Equal("LoadingScreen", Application.loadedLevelName);
        Release();
        Assert.Equal("StorkyBakasur_2", Application.loadedLevelName);
        Host.Frame();
        Assert.True(Shown("Continue"));
        Assert.Empty(Host.exceptions);
    }

    // Holds mouse button 0 (no touch) over a world point's screen point for some frames, then lets go.
    void MouseClick(Vector3 world, int frames = 2)
    {
        // Sets no touch, so code that reads the mouse sees button 0 held at this point.
        Vector3 v = Camera.main.WorldToViewportPoint(world);
        Host.mousePosition = new Vector3(v.x * Screen.width, v.y * Screen.height, 0);
        Host.mouseButtons[0] = true;
        Host.Frames(frames);
        Host.mouseButtons[0] = false;
        Host.Frames(2);
    }

    [Fact]
    public void MouseClickOnAnOptionButtonActs()
    {
        Boot();
        MouseClick(At("Achievement"));
        Assert.Contains("PlayGamesPlatform: achievements UI", Printed);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void MouseClickMakesTheMenuCharactersActAndDoesNotBreakTheScrollList()
    {
        // No Boot here: the camera and characters are made directly, and Make still records them
        // in ui for At.
        var cam = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        var peacock = Make("Peacock", cam.gameObject, -4, 0);
        peacock.AddComponent<BoxCollider>();
        peacock.AddComponent<Animator>().Play("Idle", 0);
        peacock.AddComponent<meMenuPeacockAnimController>();
        var player = Make("Player", cam.gameObject, 4, 0);
        player.AddComponent<BoxCollider>();
        player.AddComponent<Animator>().Play("Idle", 0);
        var p = player.AddComponent<meMenuAnimatedPlayer>();
        p.playerCamera = cam; p.fluteObject = Make("Flute", player);
        var list = Make("List", cam.gameObject, 0, 0);
        list.AddComponent<BoxCollider>();
        list.AddComponent<meScrollManager>();
        // One frame first, so the new components start before the clicks.
        Host.Frame();
        MouseClick(At("Peacock"), 1);
        MouseClick(At("Player"), 1);
        MouseClick(At("List"), 1);
        Assert.True(peacock.GetComponent<Animator>().GetBool("Dance"));
        Assert.True(player.GetComponent<Animator>().GetBool("ActiveState"));
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void SubLevelButtonStartsWithoutPlayerData()
    {
        // No PlayerData object exists in this test.
        new GameObject("Sub").AddComponent<meLevelsButtonHandler>().isSubLevelButtons = true;
        Host.Frame();
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void LoadingTheFirstSceneAgainKeepsOneAdControllerAndOneMusic()
    {
        // Each load of the first scene creates a new ad controller and a new music object.
        Host.sceneLoaded = _ =>
        {
            new GameObject("AdmobController").AddComponent<meAdmobController>();
            new GameObject("BackgroundMusic").AddComponent<meDebugButton>();
        };
        Load("First");
        Load("First");
        // After two loads only one ad controller, one audio source and one ad-start log line are
        // left.
        Assert.Single(Object.FindObjectsOfType<meAdmobController>());
        Assert.Single(Object.FindObjectsOfType<AudioSource>());
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Printed, "SponsorPay: started"));
        Assert.Empty(Host.exceptions);
    }
}
