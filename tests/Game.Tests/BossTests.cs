using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using L = meGameControllerBase.GameLevels;
using S = meGameControllerBase.GameState;
using Spawn = meBossSpawnController.TypeOfBoss;
using Trigger = meBossActivationTrigger.TypeOfBoss;
using SL = meGameControllerBase.SubLevels;
using CS = meBossBaseController.CombatState;

public class BossTests : GameTest
{
    /// <summary>
    /// Set by BuildFight and read by the tests; pots is filled in order, so pots[i] is the i-th pot
    /// to the right of the player.
    /// </summary>
    LevelScene scene;
    meBossSpawnController spawner;
    GameObject deathScene, endLoading, fader, bossHud;
    meLoadingBossIntroCtrl endIntro;
    readonly List<GameObject> pots = new List<GameObject>();

    // Sub-level four as held: level in BossFight, boss prefab in Resources, a trigger at the player
    // showing the attacking boss, moral pots, boss health bar, fader, the death scene's end-scene
    // spawner with its end loading screen and continue button.
    void BuildFight<TBoss, TAnim>(L levelName, Spawn spawnType, Trigger triggerType, int potCount, System.Action<GameObject> dress = null)
        where TBoss : meBossBaseController where TAnim : meBossAnimationBase
    {
        meLoadingScreen.isTransitionFromLoadingScreen = false; // as the layer controller leaves it
        scene = LevelScene.Build(levelName, SL.SubLevelFour);
        scene.level.presentGameState = S.BossFight;

        // The prefab is named after the level and is stored in Host.resources under that same name
        // only after every component and the dress callback have been added.
        GameObject prefab = Host.Prefab(levelName.ToString());
        GameObject body = LevelScene.Child("Body", prefab, Vector3.zero);
        GameObject root = LevelScene.Child("Root", prefab, Vector3.zero);
        prefab.AddComponent<Animator>();
        TBoss boss = prefab.AddComponent<TBoss>();
        boss.objRenderer = body.AddComponent<SkinnedMeshRenderer>();
        boss.rootTransform = root.transform;
        boss.bossVFXPrefab = Host.Prefab("BossVFX").AddComponent<ParticleSystem>();
        // Only the Kaans animation controller gets a weapon child; for any other TAnim the pattern
        // match fails and nothing is added.
        if (prefab.AddComponent<TAnim>() is meKaansAnimationController kaans) kaans.weaponObject = LevelScene.Child("Weapon", prefab, Vector3.zero);
        body.AddComponent<BoxCollider>().isTrigger = true;
        body.AddComponent<meBossBodyCollisionHandler>().bossController = boss;
        dress?.Invoke(prefab); // inspector values a boss's own scripts need
        Host.resources[levelName.ToString()] = prefab;

        GameObject spawnGo = scene.Root("BossSpawnController", Vector3.zero);
        spawner = spawnGo.AddComponent<meBossSpawnController>();
        spawner.presentBoss = spawnType; spawner.numberOfMoralsTobeCollected = potCount;
        // Both boss scales are 1 and the idle wait is half a second, so the spawned boss keeps the
        // prefab's size and starts attacking soon.
        spawner.scaleBkgdBoss = spawner.scaleForegdBoss = 1; spawner.idleWaitTime = 0.5f;
        // The trigger sits where the player stands, so it already overlaps the player when the
        // scene activates, and the boss spawns without the player having to run.
        GameObject triggerGo = scene.Root("BossTrigger", scene.player.transform.position);
        triggerGo.AddComponent<BoxCollider>().isTrigger = true;
        meBossActivationTrigger trigger = triggerGo.AddComponent<meBossActivationTrigger>();
        trigger.bossSpawnController = spawnGo.transform;
        // The attacking boss appears here; the first test checks it stands at exactly (12, 5, 0).
        trigger.spawnPoint = scene.Root("BossSpawnPoint", new Vector3(12, 5, 0)).transform;
        trigger.presentSpawnType = meBossActivationTrigger.SpawnPointType.Attacking; trigger.presentBoss = triggerType;

        bossHud = scene.Root("BossHealthBar", Vector3.zero);
        bossHud.AddComponent<MeshRenderer>(); bossHud.AddComponent<meBossHealthController>();
        // Pot i stands at x = 6 + 3i and y = 1; with two pots that is x 6 and x 9.
        for (int i = 0; i < potCount; i++)
        {
            pots.Add(scene.Root("MoralPot" + i, new Vector3(6 + 3 * i, 1, 0)));
            pots[i].AddComponent<BoxCollider>().isTrigger = true;
            pots[i].AddComponent<MeshRenderer>(); pots[i].AddComponent<meMoralController>();
        }

        GameObject cam = scene.camera.gameObject;
        // The fader hangs one unit in front of the camera, and its fade speed of 2 drives the
        // alpha rise checked in the first test.
        fader = LevelScene.Child("Fader", cam, new Vector3(0, 0, 1));
        fader.AddComponent<MeshRenderer>(); fader.AddComponent<meFadingController>().fadeSpeed = 2;
        endLoading = LevelScene.Child("BossEndLoading", cam, Vector3.zero);
        // The end loading screen starts hidden; the death scene's end spawner is what shows it.
        endLoading.SetActive(false);
        endIntro = endLoading.AddComponent<meLoadingBossIntroCtrl>();
        endIntro.listOfBosses = Bosses(endLoading);
        // The continue button sits 5 units in front of the end screen, with a 0.8 by 0.8 collider
        // that LevelScene.Tap can hit.
        GameObject button = endIntro.continueButton = LevelScene.Child("Continue", endLoading, new Vector3(0, -2, 5));
        button.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.1f);
        button.AddComponent<MeshRenderer>(); button.AddComponent<meButtonHandler>();

        deathScene = new GameObject("BossDeathScene"); // off in the scene: the level controller shows it
        deathScene.SetActive(false);
        meBossEndSceneSpawnController end = deathScene.AddComponent<meBossEndSceneSpawnController>();
        end.bossSpawnPoint = LevelScene.Child("EndBossPoint", deathScene, new Vector3(0, 2, 0)).transform;
        (end.obj = Host.Prefab("EndBoss")).AddComponent<Animator>();
        end.obj.AddComponent<meBossIntroEndLoadingAnimCtrl>().presentType = meBossIntroEndLoadingAnimCtrl.AnimTpye.End;
        end.gameLayers = new List<GameObject> { scene.Root("Environment", Vector3.zero) };
        end.bossIntroEndLoadingScreen = endLoading; end.scaleBoss = 1;
        // The level controller is handed the hidden death scene before Activate, and the two
        // frames let every component start.
        scene.level.bossDeathScene = deathScene;
        scene.Activate();
        Host.Frames(2);
    }

    /// <summary>
    /// Makes nine inactive children named after GameLevels values 0 to 8, so a portrait's list
    /// index is its level number.
    /// </summary>
    static List<GameObject> Bosses(GameObject screen)
    {
        List<GameObject> list = Enumerable.Range(0, 9).Select(i => LevelScene.Child(((L)i).ToString(), screen, Vector3.zero)).ToList();
        list.ForEach(b => b.SetActive(false));
        return list;
    }

    /// <summary>
    /// Lists the indexes of the active portraits; for example, { 5 } means only the portrait at
    /// index 5 is shown.
    /// </summary>
    static int[] Shown(List<GameObject> bosses) => Enumerable.Range(0, 9).Where(i => bosses[i].activeSelf).ToArray();

    // A stone placed just before the pot flies into it.
    void Throw(GameObject pot)
    {
        ((GameObject)Object.Instantiate(scene.stonePrefab)).transform.position = pot.transform.position - Vector3.right;
        // Ten frames give the stone time to reach the pot and let the pot's own handling run.
        Host.Frames(10);
    }

    /// <summary>
    /// Reads the alpha of the fader material's _Color, which rises as the screen fades out.
    /// </summary>
    float FaderAlpha() => fader.GetComponent<Renderer>().material.GetColor("_Color").a;

    /// <summary>
    /// Loads a new meDataSerialization from the save folder, so the checks see what was written to
    /// disk rather than the in-memory player data.
    /// </summary>
    static meDataSerialization.PlayerInfo Saved() { var save = new meDataSerialization(); save.Load(); return save.playerInfo; }

    [Fact]
    public void StonesInTheMoralPotsKillTheBossAndItsEndScreenContinuesToTheNextLevel()
    {
        // Two pots, so the first hit is expected to take the boss to half health.
        BuildFight<meBossKalia, meKaliaAnimationController>(L.SerpantKingKaaliya, Spawn.Boss5And6, Trigger.Boss6, 2);
        meBossKalia boss = spawner.attackBossInstance.GetComponent<meBossKalia>();
        Assert.True(boss.gameObject.activeSelf && boss.transform.position == new Vector3(12, 5, 0));

        // After one pot of two: the pot is hidden, one moral is left, health is 50, the health
        // bar's _Cutoff is 0.5, and the fight goes on.
        Throw(pots[0]);
        Assert.False(pots[0].activeSelf);
        Assert.Equal(1, spawner.numberOfMoralsTobeCollected);
        Assert.Equal(50f, boss.health);
        Assert.Equal(0.5f, bossHud.GetComponent<Renderer>().material.GetFloat("_Cutoff"), 3);
        Assert.Equal(S.BossFight, scene.level.presentGameState);

        // The last pot ends the level: the state becomes EndLevel with the boss death active,
        // level 6's first sub-level is unlocked, and entry [5, 3] is marked completed.
        Throw(pots[1]);
        Assert.True(scene.level.presentGameState == S.EndLevel && scene.level.activateBossDeath);
        Assert.False(Saved().isLevelLocked[6] || Saved().isSubLevelLocked[6, 0]);
        Assert.True(Saved().isSubLevelCompleted[5, 3]);
        // The death scene is shown only some frames after the level ends.
        Host.Frames(25);
        Assert.True(deathScene.activeSelf);

        Host.Frames(150); // the end scene's 3 s, then the fade-out and the end loading screen
        Assert.True(endLoading.activeSelf && !deathScene.activeSelf);
        // The end screen shows only the portrait for this level's index, 5.
        Assert.Equal(new[] { 5 }, Shown(endIntro.listOfBosses));
        // Over 30 more frames the fader alpha must rise by more than 0.4.
        float alpha = FaderAlpha();
        Host.Frames(30);
        Assert.True(FaderAlpha() > alpha + 0.4f);

        // Continue goes through the LoadingScreen scene and targets the next level's first
        // sub-level: TheMadElephant_1, level 6, sub-level 0.
        LevelScene.Tap(endIntro.continueButton);
        Assert.Equal("LoadingScreen", Application.loadedLevelName);
        Assert.Equal(("TheMadElephant_1", 6, 0), (meLoadingController.levelTobeLoaded,
            meLoadingController.levelNumberTobeLoaded, meLoadingController.subLevelNumberTobeLoaded));
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void AfterTheLastBossContinueGoesToTheMainMenu()
    {
        // The last boss, with a single pot; 200 frames cover the death scene, the fade and the end
        // screen.
        BuildFight<meBossKaans, meKaansAnimationController>(L.EndofKingKaans, Spawn.Boss9, Trigger.Boss9, 1);
        Throw(pots[0]);
        Host.Frames(200);
        Assert.Equal(new[] { 8 }, Shown(endIntro.listOfBosses));
        LevelScene.Tap(endIntro.continueButton);
        // With no later level, continue loads MainMenu instead of the loading screen.
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(Saved().isSubLevelCompleted[8, 3]);
        Assert.Empty(Host.exceptions); // no level past the last to unlock
    }

    [Fact]
    public void TheLoadingScreenBoundForSubLevelFourShowsThatLevelsBoss()
    {
        // Starts from sub-level three, with the end-of-level trigger 6 units along the run.
        LevelScene level = LevelScene.Build(L.SerpantKingKaaliya, SL.SubLevelThree);
        GameObject end = level.Root("EndOfLevel", new Vector3(6, 0.5f, 0));
        end.AddComponent<BoxCollider>().isTrigger = true; end.AddComponent<meEndOfLevelTrigger>();
        List<GameObject> bosses = null;
        // When LoadingScreen is loaded, this builds a minimal loading screen with its own nine
        // portraits. The object stays inactive until its fields are wired, so its components start
        // with them already set.
        Host.sceneLoaded = name =>
        {
            if (name != "LoadingScreen") return;
            GameObject go = new GameObject("LoadingController");
            go.SetActive(false);
            meLoadingScreen screen = go.AddComponent<meLoadingScreen>();
            screen.continueButton = LevelScene.Child("Continue", go, Vector3.zero);
            screen.loadingText = LevelScene.Child("LoadingText", go, Vector3.zero);
            GameObject intro = LevelScene.Child("IntroBossLoading", go, Vector3.zero);
            bosses = Bosses(intro);
            intro.AddComponent<meLoadingBossIntroCtrl>().listOfBosses = bosses;
            go.SetActive(true);
        };
        level.Activate();
        Host.Frame();
        level.player.GetComponent<Animator>().Play("Run", 0);
        LevelScene.Tap(level.readyButton);
        // One hundred frames of running carry the player into the end trigger.
        Host.Frames(100);
        Assert.Equal(S.EndLevel, level.level.presentGameState);

        // Continue passes through the loading screen: it shows this level's portrait (index 5),
        // and the next scene loaded is sub-level four, SerpantKingKaaliya_4.
        LevelScene.Tap(level.continueButton.gameObject);
        Assert.Equal(new[] { 5 }, Shown(bosses));
        Assert.Equal("SerpantKingKaaliya_4", Application.loadedLevelName);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void ABulletEnteringTheBossBodyPutsTheBossInHit()
    {
        BuildFight<meBossKalia, meKaliaAnimationController>(L.SerpantKingKaaliya, Spawn.Boss5And6, Trigger.Boss6, 1);
        // Forty frames cover the idle wait, after which the boss is in AttackOne.
        Host.Frames(40);
        meBossBaseController boss = spawner.attackBossInstance.GetComponent<meBossBaseController>();
        Assert.Equal(CS.AttackOne, boss.presentState);
        // The bullet starts 3 units left of the boss at x 12 and moves right at speed 20. It is
        // built inactive so meVFXTranslate starts with its direction and speed already set.
        GameObject bullet = new GameObject("Bullet");
        bullet.SetActive(false);
        bullet.transform.position = new Vector3(9, 5, 0);
        bullet.AddComponent<BoxCollider>().isTrigger = true; bullet.AddComponent<Rigidbody>();
        meVFXTranslate move = bullet.AddComponent<meVFXTranslate>();
        move.direction = Vector3.right; move.speed = 20;
        bullet.SetActive(true);
        Host.Frames(10);
        // The bullet entering the body collider puts the boss in Hit and hides the bullet.
        Assert.True(boss.presentState == CS.Hit && !bullet.activeSelf);
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void EveryHitOfTheBossWaitsItsTimeBeforeIdle()
    {
        BuildFight<meBossAghasur, meAghasurAnimationController>(L.MightySerpantAghasur, Spawn.Boss4, Trigger.Boss4, 1, p =>
        {
            p.GetComponent<meBossAghasur>().fireBallPrefab = Host.Prefab("FireBall");
            p.GetComponent<meAghasurAnimationController>().waitingTime = 0.5f;
        });
        meBossBaseController boss = spawner.attackBossInstance.GetComponent<meBossBaseController>();
        Animator anim = boss.GetComponent<Animator>();
        Host.Frames(40);
        // Runs two passes so the wait is checked on a second hit as well, not only the first.
        // After 10 frames the boss must still be in Hit, and 20 frames later it must be Idle.
        for (int i = 0; i < 2; i++)
        {
            boss.presentState = CS.Hit; anim.Play("Hit", 0);
            Host.Frames(10);
            Assert.Equal(CS.Hit, boss.presentState);
            Host.Frames(20);
            Assert.Equal(CS.Idle, boss.presentState);
            anim.Play("Idle", 0);
        }
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void EveryAttackOfDhenukaWaitsItsTimeBeforeTheBossLeaves()
    {
        // Dhenuka's animation controller needs the boss's root transform and a 0.3 s waiting time.
        BuildFight<meBossDhenuka, meDhenukaAnimationController>(L.DhenukatheDonkey, Spawn.Boss5And6, Trigger.Boss5, 1, p =>
        {
            meDhenukaAnimationController a = p.GetComponent<meDhenukaAnimationController>();
            a.dhenukaRootTransform = p.GetComponent<meBossDhenuka>().rootTransform; a.waitingTime = 0.3f;
        });
        GameObject boss = spawner.attackBossInstance;
        Animator anim = boss.GetComponent<Animator>();
        // On each pass the attack keeps the boss visible for 10 frames and gone 10 frames later.
        // OnTriggerEnter is then sent to the trigger by hand so the boss spawns again for the next
        // pass.
        for (int i = 0; i < 2; i++)
        {
            Host.Frames(30); // the idle wait, then AttackOne
            Assert.Equal(CS.AttackOne, boss.GetComponent<meBossBaseController>().presentState);
            anim.Play("AttackOne", 0);
            Host.Frames(10);
            Assert.True(boss.activeSelf);
            Host.Frames(10);
            Assert.False(boss.activeSelf);
            anim.Play("Idle", 0);
            GameObject.Find("BossTrigger").SendMessage("OnTriggerEnter", scene.player.GetComponent<Collider>());
        }
        Assert.Empty(Host.exceptions);
    }

    [Fact]
    public void ABossWeaponShownAgainAfterHittingTheGroundLivesItsFullSpan()
    {
        BuildFight<meBossKalia, meKaliaAnimationController>(L.SerpantKingKaaliya, Spawn.Boss5And6, Trigger.Boss6, 1);
        // A standalone weapon far from the boss, at x -50, with a one-second lifespan.
        GameObject weapon = new GameObject("FireBall");
        weapon.transform.position = new Vector3(-50, 5, 0);
        weapon.AddComponent<BoxCollider>().isTrigger = true; weapon.AddComponent<Rigidbody>();
        weapon.AddComponent<meBossWeaponBase>().lifeSpan = 1;
        Host.Frames(30);
        weapon.transform.position = new Vector3(-50, 0, 0); // onto the ground
        Host.Frame();
        Assert.False(weapon.activeSelf);
        // Showing the weapon again must restart its lifespan: it is still active 30 frames after
        // reappearing and gone 25 frames later.
        weapon.transform.position = new Vector3(-50, 5, 0);
        weapon.SetActive(true);
        Host.Frames(30);
        Assert.True(weapon.activeSelf);
        Host.Frames(25);
        Assert.False(weapon.activeSelf);
    }

    [Fact]
    public void ContinueOnABossIntroWithNoLevelControllerDoesNotThrow()
    {
        // Only a tagged camera and the intro screen exist, with no level controller, so tapping
        // continue must not throw.
        GameObject cam = new GameObject("MainCamera");
        cam.tag = "MainCamera"; cam.AddComponent<Camera>();
        GameObject screen = new GameObject("IntroBossLoading");
        screen.SetActive(false);
        meLoadingBossIntroCtrl intro = screen.AddComponent<meLoadingBossIntroCtrl>();
        intro.listOfBosses = Bosses(screen);
        GameObject button = intro.continueButton = LevelScene.Child("Continue", screen, new Vector3(0, 0, 5));
        button.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.1f);
        button.AddComponent<meButtonHandler>();
        screen.SetActive(true);
        Host.Frame();
        LevelScene.Tap(button);
        Assert.Empty(Host.exceptions);
    }
}
