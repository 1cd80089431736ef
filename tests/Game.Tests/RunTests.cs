/*
 * Drives a built level frame by frame through the test host and checks the run end to end: running
 * and the following camera, swipes that slide or jump, stones fired from a held left-half touch,
 * what touched objects do to energy, and how kills, pickups and morals reach the score and the
 * save. Play builds the scene and runs a test's callback before activation, so objects that
 * callback adds already exist when the level starts. Input is faked by writing touches into the
 * host's list one frame at a time. Several tests instead set up lone components (collider
 * placement, mesh jitter, mesh combine, movable block) without a level.
 */
using UnityEngine;
using Xunit;
using L = meGameControllerBase;

/// <summary>The run: camera, swipes, shots, pickups, hits, kills, morals, their score, the collider file.</summary>
public class RunTests : GameTest
{
    /// <summary>
    /// Assigned by Play or by a test itself; Put and the helpers built on it add their objects
    /// through scene.Root, so scene must be set before any of them run.
    /// </summary>
    LevelScene scene;
    Animator anim;
    Transform player, cam;

    // Sub level one as the scene holds it, with this test's objects added before activation.
    void Play(System.Action extra = null, bool tapReady = true)
    {
        // Rebuilt on each call, so every test starts from its own copy of the sub level.
        scene = LevelScene.Build(L.GameLevels.PoisonousPootna, L.SubLevels.SubLevelOne);
        scene.health.healthDecrementFactor = 0; // energy changes only by touches
        // Runs before Activate, so objects added here are in the scene when the level's components
        // start.
        if (extra != null) extra();
        scene.Activate();
        // One frame lets activation settle before the player and camera transforms are read.
        Host.Frame();
        player = scene.player.transform; cam = scene.camera.transform;
        (anim = scene.player.GetComponent<Animator>()).Play("Run", 0);
        // The 48 frames after the ready tap give the player time to start running; tests that pass
        // tapReady false stay in the pre-ready state.
        if (tapReady) { LevelScene.Tap(scene.readyButton); Host.Frames(48); }
    }

    /// <summary>
    /// Colliders are triggers unless told otherwise; only Platform asks for a solid one.
    /// </summary>
    T Put<T>(string name, float x, float y, bool trigger = true) where T : Component
    {
        GameObject go = scene.Root(name, new Vector3(x, y, 0));
        go.AddComponent<BoxCollider>().isTrigger = trigger;
        return go.AddComponent<T>();
    }

    meCartObstacle Cart(float x, float y)
    {
        meCartObstacle cart = Put<meCartObstacle>("Cart", x, y);
        (cart.vfxPrefab = Host.Prefab("CartVFX")).AddComponent<ParticleSystem>();
        (cart.sfxPrefab = Host.Prefab("CartSFX")).AddComponent<AudioSource>();
        cart.rendererMesh = cart.gameObject.AddComponent<MeshRenderer>();
        // speed 5 is what the first test checks against: 10 frames of 0.02 s move the cart 5 × 0.2
        // = 1 unit.
        cart.cartSpeed = 5; cart.damageRate = 20;
        return cart;
    }

    /// <summary>
    /// Damage rates here are what the energy test subtracts: starting at 100, cart 20 gives 80,
    /// enemy 15 gives 65, moral 10 gives 55, and the makhan's gain of 30 brings it to 85.
    /// </summary>
    GameObject Enemy(float x, float y) { var e = Put<meEnemyController>("Enemy", x, y); e.damageRate = 15; return e.gameObject; }
    GameObject Moral(float x) { var m = Put<meMoralController>("Moral", x, 1); m.damageRate = 10; return m.gameObject; }
    GameObject Makhan(float x) { var m = Put<meCollectableController>("Makhan", x, 0.5f); m.eneryGainRate = 30; return m.gameObject; }

    /// <summary>
    /// The box is 1 high and centred half a unit below top, so its upper face lies exactly at top;
    /// it is 4 wide and 10 deep.
    /// </summary>
    void Platform(float x, float top) { Put<mePlatform>("Platform", x, top - 0.5f, false).GetComponent<BoxCollider>().size = new Vector3(4, 1, 10); }
    /// <summary>
    /// Stops as soon as the player passes x, and the 500-frame cap keeps a blocked player from
    /// hanging the test.
    /// </summary>
    void RunTo(float x) { for (int i = 0; i < 500 && player.position.x < x; i++) Host.Frame(); }

    // Right half: Began, Moved frames (the very first Moved is swallowed), Ended.
    static void Swipe(float dy)
    {
        // Three quarters across the width puts the finger on the right half of the screen.
        Vector2 at = new Vector2(Screen.width * 0.75f, Screen.height * 0.5f);
        for (int i = 0; i <= 4; i++)
        {
            // The finger goes down at i 0, moves dy per frame for i 1 to 3, and lifts at i 4
            // without moving further, since Math.Min holds the offset at 3 × dy; each event also
            // reports a delta of dy.
            LevelScene.Touch(at + new Vector2(0, dy * System.Math.Min(i, 3)), i == 0 ? TouchPhase.Began : i == 4 ? TouchPhase.Ended : TouchPhase.Moved, new Vector2(0, dy));
            Host.Frame();
        }
        // Cleared so the ended touch is not seen again on later frames.
        Host.touches.Clear();
    }

    // A finger held on the left half; once Shooting is asked for, the host plays Layer2.Shoot and
    // sets the EndOfShoot curve into its firing window for one frame. Returns the new stone.
    meProjectileStone Shoot()
    {
        Vector2 at = new Vector2(Screen.width * 0.25f, Screen.height * 0.5f);
        // One Began then four Stationary frames keep the finger held on the left quarter.
        for (int i = 0; i < 5; i++) { LevelScene.Touch(at, i == 0 ? TouchPhase.Began : TouchPhase.Stationary); Host.Frame(); }
        Host.touches.Clear();
        Assert.True(anim.GetBool("Shooting"));
        int before = Object.FindObjectsOfType<meProjectileStone>().Length;
        anim.Play("Layer2.Shoot", 1);
        // 0.045 lies inside the firing window for exactly one frame; setting 0.9 and returning
        // Layer2 to Empty afterwards keeps a second stone from being fired.
        anim.SetFloat("EndOfShoot", 0.045f);
        Host.Frame();
        anim.SetFloat("EndOfShoot", 0.9f);
        anim.Play("Layer2.Empty", 1);
        meProjectileStone[] stones = Object.FindObjectsOfType<meProjectileStone>();
        // Exactly one new stone must exist; the one at index before is returned as it.
        Assert.Equal(before + 1, stones.Length);
        return stones[before];
    }

    [Fact]
    public void AfterReadyThePlayerRunsTheCameraFollowsAndAnObstacleAheadStartsMovingOnceSeen()
    {
        meCartObstacle cart = null;
        // The cart starts at x 35, far enough ahead that its renderer is not visible right after
        // Play.
        Play(() => cart = Cart(35, 3));
        Assert.True(player.position.x > 3, "x " + player.position.x);
        Assert.Equal(0.5f, player.position.y, 3);
        Assert.Equal(player.position.x, cam.position.x, 3);
        Assert.False(cart.rendererMesh.isVisible);
        Assert.Equal(35f, cart.transform.position.x, 3);

        // Runs until the camera first sees the cart, at most 300 frames.
        for (int i = 0; i < 300 && !cart.rendererMesh.isVisible; i++) Host.Frame();
        float seenAt = cart.transform.position.x;
        Host.Frames(10);
        // Speed 5 over 10 frames of 0.02 s moves the cart 1 unit toward the player.
        Assert.Equal(seenAt - 5 * 0.2f, cart.transform.position.x, 2);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void SwipeDownSlidesForSlidingTime()
    {
        Play();
        CapsuleCollider capsule = scene.player.GetComponent<CapsuleCollider>();
        Swipe(-60);
        Assert.True(scene.movement.isPlayerSliding && anim.GetBool("Slide"));
        anim.Play("Slide", 0); // the host's transition on the Slide bool
        // While sliding the capsule lies along z (direction 2); once the slide ends it is back
        // upright along y (direction 1).
        Assert.Equal(2, capsule.direction);
        // 48 frames at 0.02 s come to 0.96 s, still inside the slide; three more frames end it.
        Host.Frames(48);
        Assert.True(scene.movement.isPlayerSliding); // 0.96 s
        Host.Frames(3);
        Assert.False(scene.movement.isPlayerSliding);
        Assert.Equal(1, capsule.direction);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void SwipeUpJumpsAndLands()
    {
        // The movement keeps a 0.5 clearance under the pivot, so this hero stands 1 above the ground.
        Play(() => { scene.player.transform.position = new Vector3(0, 1, 0); scene.player.GetComponent<CapsuleCollider>().height = 2; scene.movement.jumpElevation = 1; });
        Swipe(60);
        Assert.True(scene.movement.jumpTriggered && anim.GetBool("Somersault"));
        anim.Play("Somersault", 0); // the host's transition on the Somersault bool
        float top = 0;
        // Tracks the highest y reached over 50 frames, since the jump's peak frame is not known
        // ahead.
        for (int i = 0; i < 50; i++) { Host.Frame(); top = System.Math.Max(top, player.position.y); }
        Assert.True(top > 3, "the jump never rose: top y " + top);
        // Landed: on the ground surface again, the jump cleared, no longer moving up or down.
        // (Without a physics solver the last drop onto the ground, gravity's part, doesn't happen.)
        float landedAt = player.position.y;
        // Five more frames with no change in y show the player has come to rest.
        Host.Frames(5);
        Assert.True(scene.movement.isGrounded, "grounded");
        Assert.False(scene.movement.jumpTriggered, "jumpTriggered");
        Assert.True(landedAt < top && landedAt == player.position.y, "landed at " + landedAt + " now " + player.position.y + " top " + top);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void ATapOnTheLeftHalfShootsAStoneFromProjectileThatFlies()
    {
        Play();
        meProjectileStone stone = Shoot();
        Vector3 p = stone.transform.position;
        // The stone starts exactly at the Projectile object's position.
        Assert.True(p == GameObject.Find("Projectile").transform.position);
        Host.Frames(10);
        // 20 units per second over 0.2 s is 4 units along x.
        Assert.Equal(p.x + 20 * 0.2f, stone.transform.position.x, 2);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void AMakhanRaisesEnergyCountsAndGoesWhileAnObstacleAnEnemyAndAMoralTouchedLowerIt()
    {
        meCartObstacle cart = null;
        GameObject enemy = null, moral = null, makhan = null;
        Play(() => { cart = Cart(14, 0.5f); enemy = Enemy(22, 0.5f); moral = Moral(32); makhan = Makhan(42); });
        // 12.5 is past the cart at 14 only after the collision; the cart disables itself once hit.
        RunTo(12.5f);
        Assert.Equal(80f, scene.health.playerHealth);
        Assert.False(cart.gameObject.activeSelf);
        RunTo(23);
        Assert.Equal(65f, scene.health.playerHealth);
        RunTo(33);
        Assert.Equal(55f, scene.health.playerHealth);
        // Touching an enemy or a moral hurts; only a stone kills or completes them.
        Assert.True(enemy.activeSelf && moral.activeSelf);
        // The level counts stay 0 because the touches only hurt.
        Assert.Equal(0, scene.level.numberOfEnemiesKilled + scene.level.numberOfMoralCompleted);
        RunTo(43);
        Assert.Equal(85f, scene.health.playerHealth);
        // Collecting the makhan counts as one gem and disables it.
        Assert.Equal(1, scene.level.numberOfGemsCollected);
        Assert.False(makhan.activeSelf);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void StonesThatHitAnEnemyAndAMoralCountAndTheCountsReachTheScoreAndTheSavedBest()
    {
        GameObject bird = null, moral = null;
        Play(() =>
        {
            // The bird starts at x 20 on a straight path at speed 2, within reach of the first
            // stone.
            meBirdController b = Put<meBirdController>("Bird", 20, 1);
            bird = b.gameObject;
            (b.meshObject = LevelScene.Child("BirdMesh", bird, Vector3.zero)).AddComponent<MeshRenderer>();
            b.straightMotion = true; b.speed = 2;
            Makhan(25);
            moral = Moral(35);
            // The end trigger at x 50 ends the level once the player reaches it.
            Put<meEndOfLevelTrigger>("EndOfLevel", 50, 1);
        });
        Shoot();
        Host.Frames(40);
        Assert.False(bird.activeSelf);
        Assert.Equal(1, scene.level.numberOfEnemiesKilled);
        RunTo(15);
        Shoot();
        Host.Frames(60);
        Assert.False(moral.activeSelf);
        Assert.Equal(1, scene.level.numberOfMoralCompleted);
        RunTo(49);
        Host.Frames(5);
        Assert.Equal(L.GameState.EndLevel, scene.level.presentGameState);
        // 100 + 50 + 1000 + 5000 = 6150: one kill at 100, one makhan at 50, one moral at 1000, and
        // 100 energy at 50 each.
        int score = 1 * 100 + 1 * 50 + 1 * 1000 + 100 * 50; // kill, makhan, moral, full energy
        Assert.Equal(score, scene.level.totalScore);
        // 300 frames give the score text time to reach its final value.
        Host.Frames(300);
        Assert.Equal(score.ToString(), scene.scoreHud.GetComponent<TextMesh>().text);

        new meDataSerialization().Load(); // the record, read back from the save file
        meDataSerialization.PlayerInfo saved = scene.playerData.playerData.playerInfo;
        // Index [0, 0] is level 0, sub level 0, where this run was played.
        Assert.Equal(score, saved.totalScore[0, 0]);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { saved.EnemyKilled[0, 0], saved.MoralsCollected[0, 0], saved.GemsCollected[0, 0] });
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void ThePlacementFileBuildsItsCollidersUnderTheParent()
    {
        // A bare LevelScene with no level built; only the placement object is activated.
        scene = new LevelScene();
        GameObject go = scene.Root("ColliderPlacement", Vector3.zero);
        // The parent sits at x 100, so each built collider's centre is expected 100 further along
        // x than its value in the file.
        Transform parent = LevelScene.Child("Colliders", go, new Vector3(100, 0, 0)).transform;
        mePlatformColliderPlacement placement = go.AddComponent<mePlatformColliderPlacement>();
        placement.parent = parent;
        placement.fileName = "PoisonousPootna_1";
        GameObject[] prefabs = { placement.ground = Host.Prefab("Ground"), placement.upperGrid = Host.Prefab("UpperGrid"),
            placement.slopeUp = Host.Prefab("SlopeUp"), placement.lowerPadding = Host.Prefab("LowerPadding") };
        foreach (GameObject prefab in prefabs) prefab.AddComponent<BoxCollider>();
        scene.Activate();
        Host.Frame();

        Assert.Equal(4, parent.childCount);
        // Expected per child, in file order: x centre, y centre and width; width is checked as the
        // child's x scale.
        float[] x = { 0, 45, 58, 70 }, y = { 0, 3, 1.5f, -1 }, width = { 40, 10, 6, 4 };
        for (int i = 0; i < 4; i++)
        {
            Transform t = parent.GetChild(i);
            Assert.Equal(prefabs[i].name + "(Clone)", t.name);
            Assert.True(Vector3.Distance(new Vector3(100 + x[i], y[i], 0), t.GetComponent<BoxCollider>().bounds.center) < 1e-3f, t.name);
            Assert.Equal(width[i], t.localScale.x, 3);
        }
        // The third child, the slope, is turned 30 degrees about z.
        Assert.Equal(30f, parent.GetChild(2).localEulerAngles.z, 1);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void TheCameraHoldsStillBeforeReadyAndWhilePausedThoughALandingIsPending()
    {
        // Without the ready tap the camera must not move, though the platform under the player
        // already offers a landing.
        Play(() => Platform(0, 0.1f), tapReady: false);
        meCameraController controller = scene.camera.GetComponent<meCameraController>();
        Vector3 start = cam.position;
        Host.Frames(20);
        Assert.True(controller.stopCameraTranslation && cam.position == start);

        LevelScene.Tap(scene.readyButton);
        Host.Frames(150);
        Assert.False(controller.stopCameraTranslation);
        Assert.Equal(player.position.x, cam.position.x, 3);
        // Platform top at 0.1 with the player's feet at 0 gives an overlap centre of 0.05.
        Assert.Equal(0.05f + 2.5f, cam.position.y, 2); // overlap centre of the landing, plus the camera's offset

        LevelScene.Tap(scene.pauseButton);
        Vector3 paused = cam.position;
        Host.Frames(20);
        Assert.Equal(L.GameState.PauseLevel, scene.level.presentGameState);
        // While paused, the camera flag is set again and the position stays where the pause left
        // it.
        Assert.True(controller.stopCameraTranslation && cam.position == paused);

        LevelScene.Tap(scene.resume.gameObject);
        Host.Frames(20);
        Assert.False(controller.stopCameraTranslation);
        // Moving more than 1 unit in 20 frames shows the run, and the camera with it, resumed.
        Assert.True(cam.position.x > paused.x + 1);
        Assert.Equal(player.position.x, cam.position.x, 3);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void ALandingPointHandedByMePlatformSetsTheCameraHeightAndTheHandlersAreDropped()
    {
        Play(() => Platform(15, 0.2f));
        // 3 is the camera height before any landing has been handed over.
        Assert.Equal(3f, cam.position.y, 3);
        RunTo(13);
        Host.Frames(150);
        // Platform top at 0.2 with the feet at 0 puts the overlap centre at 0.1, so the camera
        // rests at 2.6.
        Assert.Equal(0.1f + 2.5f, cam.position.y, 2);

        int calls = 0;
        // A handler added after the landing is called once in five frames and then no more, so
        // handlers are dropped after use.
        meCameraController.TargetPositionHandler += () => { calls++; return new Vector3(0, 1, 0); };
        Host.Frames(5);
        Assert.Equal(1, calls);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void AStonePassesThroughThePlayerAndStopsAtTheFirstEnemyItHits()
    {
        GameObject first = null, second = null;
        Play(() =>
        {
            // Moving the projectile point to (0.2, 0.3) makes the stone spawn inside the player's
            // collider.
            scene.player.GetComponentInChildren<meProjectile>(true).transform.localPosition = new Vector3(0.2f, 0.3f, 0);
            first = Enemy(15, 0.8f);
            second = Enemy(17, 0.8f);
        });
        meProjectileStone stone = Shoot();
        Assert.True(stone.GetComponent<Collider>().bounds.Intersects(scene.player.GetComponent<Collider>().bounds));
        Host.Frame();
        // One frame later the stone is still active, showing that touching the player did not stop
        // it.
        Assert.True(stone.GetComponent<Collider>().enabled && stone.projectileVFX.gameObject.activeSelf);

        Host.Frames(30);
        // Only the first enemy at x 15 goes; the stone stops there and the one at 17 stays, while
        // the player's energy is untouched at 100.
        Assert.True(!first.activeSelf && second.activeSelf);
        Assert.Equal(1, scene.level.numberOfEnemiesKilled);
        Assert.Equal(100f, scene.health.playerHealth);
        Assert.Empty(Host.exceptions);
    }

    static int DetectionHandlers()
    {
        // Reads the private static delegate by reflection; a null field counts as no handlers,
        // otherwise the invocation list length is the count.
        System.Delegate d = (System.Delegate)typeof(meBossAIController).GetField("ProjectileDetectionHandler",
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        return d == null ? 0 : d.GetInvocationList().Length;
    }

    [Fact]
    public void AnEnemyDetectionTriggerHoldsOneHandlerWhileAStoneIsInsideAndNoneOnceItLeavesOrIsDestroyed()
    {
        // Counted relative to before, since the static field outlives single tests.
        int before = DetectionHandlers();
        GameObject trigger = new GameObject("Detection");
        trigger.AddComponent<BoxCollider>().isTrigger = true;
        trigger.AddComponent<meProjectileDetectionTrigger_ForEnemy>();
        GameObject stone = new GameObject("Stone");
        stone.transform.position = new Vector3(10, 0, 0);
        stone.AddComponent<BoxCollider>().isTrigger = true;
        stone.AddComponent<Rigidbody>();
        stone.AddComponent<meProjectileStone>().lifeSpan = 100;
        // Three rounds of entering and leaving must each add one handler and remove it again,
        // never stacking them.
        for (int i = 0; i < 3; i++)
        {
            stone.transform.position = Vector3.zero;
            Host.Frame();
            Assert.Equal(before + 1, DetectionHandlers());
            stone.transform.position = new Vector3(10, 0, 0);
            Host.Frame();
            Assert.Equal(before, DetectionHandlers());
        }
        stone.transform.position = Vector3.zero;
        Host.Frame();
        // Destroying the trigger while the stone is still inside must also remove its handler.
        Object.Destroy(trigger);
        Host.Frame();
        Assert.Equal(before, DetectionHandlers());
        Assert.Empty(Host.exceptions);
    }

    /// <summary>
    /// A camera placed at the given z looks along +z toward the origin.
    /// </summary>
    static void SeenBy(float z) { GameObject c = new GameObject("Camera"); c.transform.position = new Vector3(0, 0, z); c.AddComponent<Camera>(); }

    [Fact]
    public void AnAnimatedTextureJittersItsVerticesAroundTheirPlace()
    {
        // From z -10 this camera sees the mesh at the origin.
        SeenBy(-10);
        GameObject go = new GameObject("Jitter");
        Vector3[] start = { Vector3.zero, Vector3.right, Vector3.up };
        go.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = start };
        go.AddComponent<MeshRenderer>();
        go.AddComponent<meAnimatedTexture>();
        Host.Frames(300);
        Vector3[] now = go.GetComponent<MeshFilter>().mesh.vertices;
        for (int i = 0; i < start.Length; i++)
            Assert.True(Mathf.Abs(now[i].x - start[i].x) <= 0.02f && Mathf.Abs(now[i].y - start[i].y) <= 0.01f, "vertex " + i + " at " + now[i]);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void CombinedChildMeshesKeepTheirPlaceUnderTheCombiningObject()
    {
        GameObject go = new GameObject("Combined");
        // Built inactive so the part child exists before the combiner activates.
        go.SetActive(false);
        go.transform.position = new Vector3(10, 0, 0);
        go.AddComponent<meMeshCombineController>();
        GameObject part = LevelScene.Child("Part", go, new Vector3(1, 2, 0));
        part.transform.localScale = new Vector3(2, 2, 2);
        part.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.right } };
        part.AddComponent<MeshRenderer>();
        go.SetActive(true);
        Host.Frame();
        Vector3 v = go.GetComponent<MeshFilter>().mesh.vertices[0];
        // The part at local (1, 2, 0) with scale 2 puts the vertex (1, 0, 0) at (3, 2, 0) in the
        // combiner's local space; the combiner's own x of 10 does not enter.
        Assert.True(Vector3.Distance(new Vector3(3, 2, 0), v) < 1e-4f, "vertex at " + v);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void APalmTreeGoesOnlyWhenThePlayerRunsIntoIt()
    {
        GameObject tree = null;
        Play(() =>
        {
            tree = scene.Root("PalmTree", new Vector3(20, 0.5f, 0));
            GameObject trunk = LevelScene.Child("Trunk", tree, Vector3.zero);
            trunk.AddComponent<BoxCollider>().isTrigger = true;
            mePalmTreeObstacle palm = trunk.AddComponent<mePalmTreeObstacle>();
            (palm.vfxPrefab = Host.Prefab("PalmVFX")).AddComponent<ParticleSystem>();
            (palm.sfxPrefab = Host.Prefab("PalmSFX")).AddComponent<AudioSource>();
            // A rigidbody rock at the trunk's place must not remove the tree; only the player
            // running into it does.
            Put<Rigidbody>("Rock", 20, 0.5f);
        });
        Assert.True(tree.activeSelf);
        RunTo(20);
        Assert.False(tree.activeSelf);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void AMovableBlockStopsAtItsTarget()
    {
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(5, 0, 0);
        GameObject go = new GameObject("Block");
        go.SetActive(false);
        meMovableBlock block = go.AddComponent<meMovableBlock>();
        block.targetPoint = target.transform;
        block.playerTransform = new GameObject("Player").transform;
        // Speed 5 over 100 frames (2 s) would carry it 10 units, so ending at x 5 shows it halted
        // at the target.
        block.speed = 5;
        go.SetActive(true);
        Host.Frames(100);
        Assert.Equal(5f, go.transform.position.x, 3);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void APlatformHandsTheCameraThePlayersContactPointThoughAnotherBodyTouchesItInTheSameStep()
    {
        Play(() =>
        {
            Platform(15, 0.2f);
            // A separate rigidbody below the player touches the platform in the same physics steps
            // as the player.
            GameObject shadow = LevelScene.Child("Shadow", scene.player, new Vector3(0, -0.7f, 0));
            shadow.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.2f, 0.6f);
            shadow.AddComponent<Rigidbody>();
        });
        RunTo(13);
        Host.Frames(150);
        // The camera still settles on the player's overlap centre of 0.1, not the shadow's
        // contact.
        Assert.Equal(0.1f + 2.5f, cam.position.y, 2);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void ThePlacementFileBuildsItsCollidersOnACommaDecimalSystemToo()
    {
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        // German culture uses a comma as the decimal separator; the placement test must still read
        // the same numbers.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try { ThePlacementFileBuildsItsCollidersUnderTheParent(); }
        finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void AMovablePlatformOnARotatedTransformKeepsToItsPathAndTurnsAtTheEnd()
    {
        Transform moving = null;
        Play(() =>
        {
            GameObject go = scene.Root("MovablePlatform", new Vector3(0, 3, 0));
            // A 90-degree turn about z rotates the platform's own axes, yet its path runs along
            // world x from start to end.
            go.transform.rotation = Quaternion.Euler(0, 0, 90);
            mePlatformMovable platform = go.AddComponent<mePlatformMovable>();
            platform.platformTransform = moving = go.transform;
            platform.rendererMesh = go.AddComponent<MeshRenderer>();
            platform.startPoint = scene.Root("Start", new Vector3(0, 3, 0)).transform;
            platform.endPoint = scene.Root("End", new Vector3(4, 3, 0)).transform;
            platform.speed = 5;
        }, tapReady: false);
        float farthest = 0;
        // 60 frames at speed 5 cover 6 units, more than the 4-unit path, so it reaches the end and
        // turns back.
        for (int i = 0; i < 60; i++) { Host.Frame(); farthest = System.Math.Max(farthest, moving.position.x); }
        Assert.True(farthest > 3.4f, "farthest x " + farthest);
        Assert.True(moving.position.x < farthest);
        Assert.Equal(3f, moving.position.y, 3);
    }

    [Fact]
    public void AHealthHandlerNearFullHealthStopsAtAHundred()
    {
        Play();
        // 100 plus the handler's 30 is capped at 100, both in the health component and in the
        // level's copy.
        mePlayerHealth.playerHealthHandler += () => 30;
        Host.Frame();
        Assert.Equal(100f, scene.health.playerHealth);
        Assert.Equal(100, scene.level.playerHealth);
    }

    [Fact]
    public void InTheBossFightTheOlderMovementWidensTheViewportBack()
    {
        mePlayerMovement movement = null;
        Play(() => movement = scene.player.AddComponent<mePlayerMovement>());
        // Narrowed to 0.35 wide starting at x 0.35.
        scene.camera.rect = new Rect(0.35f, 0, 0.35f, 1); // as the start viewport trigger leaves it
        scene.level.presentGameState = L.GameState.BossFight;
        movement.bossFightTrigger = true;
        Host.Frames(20);
        // After 20 frames the viewport is full width again, starting at 0.
        Assert.Equal(0f, scene.camera.rect.x, 3);
        Assert.Equal(1f, scene.camera.rect.width, 3);
    }

    [Fact]
    public void AJumpFromTheGroundRises()
    {
        Play();
        Swipe(60);
        anim.Play("Somersault", 0);
        Host.Frames(10);
        Assert.True(player.position.y > 1, "y " + player.position.y);
    }

    [Fact]
    public void RunningFromAMovablePlatformOntoAColliderWithoutSurfaceGoesOn()
    {
        Play(() =>
        {
            // The movable piece spans x 8 to 12 and the plain one 12 to 16, both with their top at
            // 0.05.
            GameObject movable = scene.Root("MovablePlatform", new Vector3(10, -0.45f, 0));
            GameObject plain = scene.Root("Plain", new Vector3(14, -0.45f, 0));
            // The plain box has no surface component, and the run must carry on across it to x 20.
            movable.layer = plain.layer = LevelScene.GroundLayer;
            movable.AddComponent<BoxCollider>().size = plain.AddComponent<BoxCollider>().size = new Vector3(4, 1, 10);
            movable.AddComponent<meSurface>().presentSurface = meSurface.TypeofSurface.PlatformMovable;
        });
        RunTo(20);
        Assert.True(player.position.x >= 20, "x " + player.position.x);
        Assert.Empty(Host.exceptions);
    }

    /// <summary>
    /// Each call replaces the whole touch list for one frame; called with no touches it gives a
    /// frame with no finger down.
    /// </summary>
    static void Fingers(params Touch[] touches) { Host.touches.Clear(); Host.touches.AddRange(touches); Host.Frame(); }
    /// <summary>
    /// x is a fraction of the screen width while y is in pixels; every finger reports an upward
    /// delta of 60.
    /// </summary>
    static Touch Finger(float x, float y, TouchPhase phase) { return new Touch { position = new Vector2(Screen.width * x, y), phase = phase, deltaPosition = new Vector2(0, 60) }; }

    [Fact]
    public void ARightHalfSwipeJumpsWhileALeftFingerIsPressedOrLifted()
    {
        Play();
        meTouchTracker tracker = Object.FindObjectOfType<meTouchTracker>();
        // Pressed: the left finger comes down after the swipe began.
        Fingers(Finger(0.75f, 300, TouchPhase.Began));
        // The right finger has moved 10 pixels when the left finger comes down.
        Fingers(Finger(0.75f, 310, TouchPhase.Moved), Finger(0.25f, 300, TouchPhase.Began));
        // 430 is 130 pixels above where the swipe began.
        Fingers(Finger(0.25f, 300, TouchPhase.Stationary), Finger(0.75f, 430, TouchPhase.Moved));
        Assert.Equal(meTouchTracker.InputState.Jump, tracker.presentInputState);
        Fingers(Finger(0.25f, 300, TouchPhase.Ended), Finger(0.75f, 430, TouchPhase.Ended));
        // An empty frame separates the two cases so the tracker sees every finger lifted.
        Fingers();
        // Lifted: the left finger, held to fire, lifts as the swipe begins.
        Fingers(Finger(0.25f, 300, TouchPhase.Began));
        Fingers(Finger(0.25f, 300, TouchPhase.Stationary), Finger(0.75f, 300, TouchPhase.Began));
        // The left finger lifts in the same frame the right one first moves.
        Fingers(Finger(0.25f, 300, TouchPhase.Ended), Finger(0.75f, 310, TouchPhase.Moved));
        Fingers(Finger(0.75f, 430, TouchPhase.Moved));
        Assert.Equal(meTouchTracker.InputState.Jump, tracker.presentInputState);
    }

    [Fact]
    public void TheFireButtonTakesAMouseClickWithNoTouch()
    {
        meFireButton button = null;
        Play(() =>
        {
            button = LevelScene.Child("FireButton", scene.camera.gameObject, new Vector3(0, -1.5f, 5)).AddComponent<meFireButton>();
            button.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.1f);
            button.guiCamera = scene.camera;
        }, tapReady: false);
        // Mouse position is the button's screen point, with button 0 held down and no touches.
        Host.mousePosition = LevelScene.ScreenPoint(button.transform.position);
        Host.mouseButtons[0] = true;
        Host.Frame();
        Assert.True(button.isPressed);
        Assert.Equal(meTouchTracker.InputState.Fire, Object.FindObjectOfType<meTouchTracker>().presentInputState);
        Assert.Empty(Host.exceptions);
    }
}
