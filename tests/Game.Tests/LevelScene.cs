/*
 * Builds in code the objects a level scene holds, next to the persistent objects the first scene
 * leaves behind, so a test can drive a level without loading one. Build makes the persistent
 * objects first and then the level. Each top-level object is created inactive through Root and
 * recorded, and its fields are set while its components are still dormant. Activate must then be
 * called to switch them all on together, so no component wakes up in a half-wired scene. Tap,
 * ScreenPoint and Touch turn an object's on-screen position into a touch placed in Host.touches
 * for the frames Host.Frame runs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a level scene's objects as the scene holds them, with the first scene's persistent
/// objects (player data, ads, click sound) beside them, and taps what the player taps.
/// Objects are made inactive, given their inspector values, then switched on together.
/// </summary>
public class LevelScene
{
    /// <summary>
    /// Layer given to the ground; movement.collisionMask is built from this same constant, so
    /// changing it keeps the two in step.
    /// </summary>
    public const int GroundLayer = 8;
    public mePlayerData playerData;
    public meLevelController level;
    public GameObject player;
    public mePlayerMovementController movement;
    public mePlayerHealth health;
    public Camera camera;
    public GameObject ground, readyButton, pauseButton, pauseScreen, statsScreen, stonePrefab;
    public meScoreHudController scoreHud;
    public meLevelStatsButtonHandler resume, home, restart, continueButton;
    /// <summary>
    /// Objects made by Root that Activate has not switched on yet.
    /// </summary>
    readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>
    /// Returns with every root still inactive, so the caller must call Activate before running
    /// frames.
    /// </summary>
    public static LevelScene Build(meGameControllerBase.GameLevels levelName, meGameControllerBase.SubLevels subLevel)
    {
        LevelScene scene = new LevelScene();
        // The player data gets a zero-based sub level, the enum's int value minus one (a value of
        // 3 is stored as 2), while the level controller below keeps the enum itself.
        scene.BuildPersistent((int)levelName, (int)subLevel - 1);
        scene.BuildLevel(subLevel);
        return scene;
    }

    public GameObject Root(string name, Vector3 position)
    {
        GameObject go = new GameObject(name);
        // Made inactive before any component is added, so components added later stay dormant
        // until Activate switches the root on.
        go.SetActive(false);
        go.transform.position = position;
        roots.Add(go);
        return go;
    }

    /// <summary>
    /// Not recorded in roots: a child wakes with its parent. The parent is set before localPosition
    /// so the position is taken relative to it. The parent may also be a prefab from Host.Prefab
    /// rather than a root.
    /// </summary>
    public static GameObject Child(string name, GameObject parent, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>Switches on every object built so far, as a scene load does.</summary>
    public void Activate()
    {
        // Objects are switched on in the order they were built: player data, ad controller and
        // click sound first, then the level controller, ground, player, camera with HUD, and the
        // rest.
        foreach (GameObject go in roots) go.SetActive(true);
        // Cleared so a later Activate only switches on objects built after this call.
        roots.Clear();
    }

    void BuildPersistent(int levelNumber, int subLevelNumber)
    {
        GameObject data = Root("PlayerData", Vector3.zero);
        playerData = data.AddComponent<mePlayerData>();
        playerData.googleanalytic = data.AddComponent<GoogleAnalyticsV3>();
        playerData.levelNumber = levelNumber;
        // Zero-based, as computed in Build.
        playerData.subLevelNumber = subLevelNumber;
        Root("AdmobController", Vector3.zero).AddComponent<meAdmobController>();
        Root("ButtonAudio", Vector3.zero).AddComponent<meButtonAudioHandler>();
    }

    void BuildLevel(meGameControllerBase.SubLevels subLevel)
    {
        GameObject controller = Root("LevelController", Vector3.zero);
        level = controller.AddComponent<meLevelController>();
        level.presentSubLevel = subLevel;
        level.presentGameState = meGameControllerBase.GameState.ReadyToStartLevel;
        level.enemyScoreMultiplier = 100;
        level.totalGemsTobeCollected = 1;
        level.totalEnemiesTobeKilled = 1;
        level.totalMoralTobeCollected = 1;

        // A box 1 unit tall centred at y -0.5 puts the ground's top face at y 0, where the bottom
        // of the player's capsule (height 1, centred at 0.5) sits. At 2000 units wide it does not
        // run out during a test.
        ground = Root("Ground", new Vector3(0, -0.5f, 0));
        ground.layer = GroundLayer;
        ground.AddComponent<BoxCollider>().size = new Vector3(2000, 1, 10);
        ground.AddComponent<meSurface>().presentSurface = meSurface.TypeofSurface.Ground;

        // BuildPlayer must come before the running-sound wiring below, which reads
        // mePlayerAnimationControl from the player. BuildCameraAndHud needs level already
        // assigned, because it fills level.pauseHud and the level's buttons.
        BuildPlayer();
        BuildCameraAndHud();

        GameObject runSfx = Root("RunningSFX", Vector3.zero);
        runSfx.AddComponent<AudioSource>();
        runSfx.AddComponent<mePlayerRunningSFX>();
        // Links the player's animation component to the running-sound object, which exists only at
        // this point.
        player.GetComponent<mePlayerAnimationControl>().playerRunSFX = runSfx.GetComponent<mePlayerRunningSFX>();

        GameObject touchTracker = Root("TouchTracker", Vector3.zero);
        touchTracker.AddComponent<meTouchTracker>().minSwipeDistance = 1;

        GameObject bar = Root("HealthBar", Vector3.zero);
        bar.AddComponent<MeshRenderer>();
        health = bar.AddComponent<mePlayerHealth>();
        health.healthDecrementFactor = -1;
        health.waitingPeriod = 1;
        GameObject power = Root("PlayerHealthPowerController", Vector3.zero);
        mePlayerHealthPowerController powerController = power.AddComponent<mePlayerHealthPowerController>();
        powerController.healthComponent = health;
        // An empty list rather than null.
        powerController.activityHud = new List<GameObject>();
    }

    void BuildPlayer()
    {
        // Centred at y 0.5, so the capsule spans y 0 to 1 and rests on the ground's top face.
        player = Root("krishna", new Vector3(0, 0.5f, 0));
        CapsuleCollider capsule = player.AddComponent<CapsuleCollider>();
        capsule.radius = 0.3f;
        capsule.height = 1;
        // In Unity's CapsuleCollider, direction 1 means the capsule is upright along the Y axis.
        capsule.direction = 1;
        player.AddComponent<Rigidbody>();
        player.AddComponent<MeshRenderer>();
        player.AddComponent<Animator>();

        mePlayerVFXController vfx = player.AddComponent<mePlayerVFXController>();
        // The two arrays are filled in step, six entries each, so particlePool[i] and
        // triggerPoint[i] belong together.
        vfx.particlePool = new ParticleSystem[6];
        vfx.triggerPoint = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            vfx.particlePool[i] = Host.Prefab("Particle" + i).AddComponent<ParticleSystem>();
            // Each trigger point sits at the player's own origin.
            vfx.triggerPoint[i] = Child("TriggerPoint" + i, player, Vector3.zero);
        }

        mePlayerAudioController audio = player.AddComponent<mePlayerAudioController>();
        // One list holding one clip is shared by all seven audio fields, so each has a clip at
        // index 0. Because it is the same list, a change to it reaches every field.
        List<AudioClip> clips = new List<AudioClip> { new AudioClip() };
        audio.collectableAudioClips = audio.hitAudioClips = audio.jumpAudioClips = clips;
        audio.landingSFX = audio.tiredSFX = audio.fallSFX = audio.slidingSFX = clips;

        movement = player.AddComponent<mePlayerMovementController>();
        movement.targetSpeed = 10;
        movement.acceleration = 10;
        movement.jumpElevation = 0.5f;
        movement.slidingTime = 1;
        // 1 << 8 is 256, a mask that holds only the ground layer.
        movement.collisionMask = 1 << GroundLayer;

        mePlayerController controller = player.AddComponent<mePlayerController>();
        controller.playerRenderer = player.GetComponent<MeshRenderer>();
        player.AddComponent<mePlayerAnimationControl>().animSpeed = 1;

        stonePrefab = Host.Prefab("Stone");
        // The VFX child is made first so its ParticleSystem can be handed to the stone component
        // below.
        GameObject stoneVfx = Child("StoneVFX", stonePrefab, Vector3.zero);
        // A trigger collider, so the stone reports overlaps rather than bouncing off what it hits.
        stonePrefab.AddComponent<BoxCollider>().isTrigger = true;
        stonePrefab.AddComponent<Rigidbody>();
        stonePrefab.AddComponent<AudioSource>();
        meProjectileStone stone = stonePrefab.AddComponent<meProjectileStone>();
        stone.direction = Vector3.right;
        stone.speedOfProjectile = 20;
        stone.lifeSpan = 2;
        stone.projectileVFX = stoneVfx.AddComponent<ParticleSystem>();

        // The launcher sits 1 unit ahead of the player along +x, the same way the stone's
        // direction points.
        GameObject launcher = Child("Projectile", player, new Vector3(1, 0.5f, 0));
        launcher.AddComponent<meProjectile>().typeOfProjectile = stonePrefab;
    }

    void BuildCameraAndHud()
    {
        GameObject cam = Root("MainCamera", new Vector3(0, 3, -20));
        // The tag makes this camera Camera.main, which ScreenPoint and the taps rely on.
        cam.tag = "MainCamera";
        camera = cam.AddComponent<Camera>();
        cam.AddComponent<meCameraController>();

        // The HUD rides with the camera, 5 units in front of it.
        readyButton = Button("ReadyButton", cam, new Vector3(0, 0, 5));
        meLevelStatsButtonHandler ready = readyButton.AddComponent<meLevelStatsButtonHandler>();
        ready.presentButton = meLevelStatsButtonHandler.buttonType.ReadyToStart;
        ready.isGameStartButton = true;

        GameObject gemsHud = Child("GemsHud", cam, new Vector3(-2, 1.5f, 5));
        pauseButton = Button("PauseButton", cam, new Vector3(2, 1.5f, 5));
        mePauseButton pause = pauseButton.AddComponent<mePauseButton>();
        // The same gemsHud object is also given to the resume handler below.
        pause.hudElements = new List<GameObject> { gemsHud };

        pauseScreen = Child("PauseScreen", cam, Vector3.zero);
        // Starts hidden, so its three buttons are not shown until the pause screen is switched on.
        pauseScreen.SetActive(false);
        level.pauseHud = pauseScreen;
        resume = StatsButton("Resume", pauseScreen, new Vector3(-1, 0, 5), meLevelStatsButtonHandler.buttonType.Resume);
        resume.pauseButton = pauseButton;
        resume.pauseHUD = pauseScreen;
        resume.hudElements = new List<GameObject> { gemsHud };
        home = StatsButton("Home", pauseScreen, new Vector3(1, 0, 5), meLevelStatsButtonHandler.buttonType.Home);
        // Scene name the Home button is given to load.
        home.sceneToBeLoaded = "MainMenu";
        restart = StatsButton("Restart", pauseScreen, new Vector3(0, -1, 5), meLevelStatsButtonHandler.buttonType.Restart);

        BuildStatsScreen(cam);
    }

    void BuildStatsScreen(GameObject cam)
    {
        statsScreen = Child("StatsScreen", cam, Vector3.zero);
        meLevelCompleteStatsDisplay stats = statsScreen.AddComponent<meLevelCompleteStatsDisplay>();
        continueButton = StatsButton("Continue", statsScreen, new Vector3(1, -1, 5), meLevelStatsButtonHandler.buttonType.Continue);
        meLevelStatsButtonHandler statsRestart = StatsButton("StatsRestart", statsScreen, new Vector3(-1, -1, 5), meLevelStatsButtonHandler.buttonType.Restart);
        meLevelStatsButtonHandler textGroup = StatsButton("TextGroup", statsScreen, new Vector3(0, 1, 6), meLevelStatsButtonHandler.buttonType.TextGroup);
        // Order in the list: continue, restart, text group.
        stats.buttons = new List<meLevelStatsButtonHandler> { continueButton, statsRestart, textGroup };
        stats.tryAgainText = Child("TryAgain", statsScreen, Vector3.zero);
        stats.tryAgainText.SetActive(false);
        // The level controller holds the buttons' GameObjects, not their handler components.
        level.continueButton = continueButton.gameObject;
        level.restartButton = statsRestart.gameObject;

        GameObject score = Child("Score", statsScreen, new Vector3(0, 0.5f, 6));
        score.AddComponent<TextMesh>();
        GameObject sparkle = Host.Prefab("Sparkle");
        sparkle.AddComponent<AudioSource>();
        // Three clips, shared as one list by counterClips and featherClips.
        List<AudioClip> clips = new List<AudioClip> { new AudioClip(), new AudioClip(), new AudioClip() };
        scoreHud = score.AddComponent<meScoreHudController>();
        scoreHud.particleSparkle = sparkle;
        scoreHud.particlePool = new List<GameObject> { null, null, null };
        scoreHud.counterClips = clips;
        scoreHud.featherClips = clips;
        scoreHud.featherMesh = new List<Mesh> { new Mesh() };
        scoreHud.featherPool = new List<GameObject>();
        scoreHud.textPositions = new List<Transform>();
        // Three feathers and three text anchors. The anchors sit at local heights 0, 1 and 2, each
        // 6 units in front of the camera.
        for (int i = 0; i < 3; i++)
        {
            scoreHud.featherPool.Add(Child("Feather" + i, statsScreen, Vector3.zero));
            scoreHud.featherPool[i].AddComponent<MeshFilter>();
            scoreHud.textPositions.Add(Child("TextPosition" + i, statsScreen, new Vector3(0, i, 6)).transform);
        }
        scoreHud.featherScaleSpeed = 50;
        scoreHud.gemsText = Child("GemsText", statsScreen, Vector3.zero);
        scoreHud.moralText = Child("MoralText", statsScreen, Vector3.zero);
        scoreHud.enemyText = Child("EnemyText", statsScreen, Vector3.zero);
        scoreHud.highScoreTag = Child("HighScoreTag", statsScreen, Vector3.zero);
        scoreHud.playerHealthBarHud = Child("HealthBarHud", statsScreen, Vector3.zero);
        stats.scoreHud = scoreHud;
    }

    /// <summary>
    /// Each button gets a 0.8 × 0.8 × 0.1 box collider and a renderer and is parented like any
    /// child.
    /// </summary>
    static GameObject Button(string name, GameObject parent, Vector3 localPosition)
    {
        GameObject button = Child(name, parent, localPosition);
        button.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.1f);
        button.AddComponent<MeshRenderer>();
        return button;
    }

    static meLevelStatsButtonHandler StatsButton(string name, GameObject parent, Vector3 localPosition, meLevelStatsButtonHandler.buttonType type)
    {
        // Same as Button, with a stats handler added whose type is set before the scene is
        // activated.
        meLevelStatsButtonHandler button = Button(name, parent, localPosition).AddComponent<meLevelStatsButtonHandler>();
        button.presentButton = type;
        return button;
    }

    /// <summary>Touches the screen where the object is seen, for one frame, then lets go for one.</summary>
    public static void Tap(GameObject target)
    {
        // One frame with a Began touch, then one frame with no touches at all, which reads as the
        // finger lifting.
        Touch(ScreenPoint(target.transform.position), TouchPhase.Began);
        Host.Frame();
        Host.touches.Clear();
        Host.Frame();
    }

    public static Vector2 ScreenPoint(Vector3 world)
    {
        // Needs a camera tagged MainCamera. Viewport coordinates run from 0 to 1 and are scaled to
        // pixels: viewport (0.5, 0.5) on an 800 × 600 screen gives (400, 300).
        Vector3 viewport = Camera.main.WorldToViewportPoint(world);
        return new Vector2(viewport.x * Screen.width, viewport.y * Screen.height);
    }

    public static void Touch(Vector2 position, TouchPhase phase, Vector2 delta = default(Vector2))
    {
        // Replaces any current touches with exactly this one. The delta defaults to zero.
        Host.touches.Clear();
        Host.touches.Add(new Touch { position = position, phase = phase, deltaPosition = delta });
    }
}
