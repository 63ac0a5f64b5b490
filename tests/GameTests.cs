/*
 * Drives the game's scripts through the stub engine. Each test starts from an empty engine, builds
 * a scene with the Scenes helpers, and runs frames with Engine.Step. It then sends the contacts
 * and hits physics would and asserts on the objects afterwards. Static state outlives
 * Engine.Clear: GlobalScripts.CurrLevelIndex, PlayerPrefs, SceneManager.loadedScene,
 * Application.loadedLevel, Carflycontroler's flags and the engine clock. For that reason the
 * assembly attribute runs the tests one at a time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static ObjectiveTypes;
using static Scenes;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Counts the level's completion callbacks; xUnit makes a new instance for each test, so it
    /// starts at 0 every time.
    /// </summary>
    int completions;

    /// <summary>
    /// Empties objects, pending scripts and timers before every test; the clock and the other
    /// static fields keep their values.
    /// </summary>
    public GameTests() => Engine.Clear();

    /// <summary>
    /// Gives the position, then the forward direction, each to two decimals, so a placement
    /// compares as one string.
    /// </summary>
    static string At(GameObject go) => go.transform.position + " " + go.transform.forward;

    // An enemy whose kill completes the level.
    EnemyShoot Target(bool withPlayer = true)
    {
        // Puts the player 100 units from the enemy, which Enemy(0) places at the origin.
        if (withPlayer) Make("Player", 0, 100);
        var enemy = Enemy(0);
        // Stores the level at whatever CurrLevelIndex earlier tests left, with the enemy's death
        // as its only goal.
        Level(() => completions++, Goal(KillEnemies, enemy.gameObject));
        return enemy;
    }

    [Fact]
    public void MenuUnlocksSavedLevelsAndLoadsTheChosenOne()
    {
        var menu = Menu();
        // Awake and Start run on this step, before the buttons are read.
        Engine.Step(0.1f);
        // With nothing saved, only the first button is expected to be interactable, with its lock
        // (child 0) hidden.
        Assert.Equal(new[] { true, false, false, false, false, false },
            menu.levelsContent.Select(b => b.GetComponent<Button>().interactable && !b.transform.GetChild(0).gameObject.activeSelf));

        // Engine.Clear doesn't reset PlayerPrefs, so this saved value stays for later tests in the
        // same run.
        PlayerPrefs.SetInt("Tank4", 9);
        menu = Menu();
        Engine.Step(0.1f);
        menu.OnBtnLevel3();
        Assert.Equal((5, true, 17, "The City 1"), (menu.levelOpen, menu.loading.activeSelf, GlobalScripts.CurrLevelIndex, SceneManager.loadedScene));
        Application.loadedLevel = 3;
        menu.OnBtnLevel6();
        menu.OnBtnBack();
        Assert.Equal((5, "The City 3", 2), (GlobalScripts.CurrLevelIndex, SceneManager.loadedScene, Application.loadedLevel));
    }

    [Fact]
    public void ObjectivesOfTheChosenLevelMoveOnInTurn()
    {
        // Set explicitly, because Level stores the objectives at the current index.
        GlobalScripts.CurrLevelIndex = 16;
        GameObject checkpoint = Make("CheckPoint", 0, 0, false), sign = Make("Sign"), enemy1 = Make("Enemy", 0, 0, false), enemy2 = Make("Enemy");
        var h = Level(() => completions++, Goal(ReachCheckpoint, checkpoint, sign), Goal(KillEnemies, enemy1, enemy2));
        h.Levels[16].All[0].AsociatedObjects[0].DisableOnNext = true;
        Engine.Step(0.1f);
        h.EnemyKilled();
        // After the first frame, the inactive checkpoint of the current goal has been shown while
        // the next goal's enemy1 stays hidden; a kill reported during the checkpoint goal changes
        // neither.
        Assert.Equal((true, false), (checkpoint.activeSelf, enemy1.activeSelf));

        h.Progressed();
        // Progressing hides only the object marked DisableOnNext, keeps the sign, and shows the
        // next goal's objects.
        Assert.Equal((false, true, true), (checkpoint.activeSelf, sign.activeSelf, enemy1.activeSelf));
        enemy1.SetActive(false);
        h.EnemyKilled();
        // enemy2 is still active, so the level isn't expected to complete until both enemies are
        // inactive.
        Assert.Equal(0, completions);
        enemy2.SetActive(false);
        h.EnemyKilled();
        Assert.Equal(1, completions);
    }

    [Fact]
    public void CheckpointProgressesOnThePlayersContactOnly()
    {
        GameObject solid = Make("Solid"), trigger = Make("Trigger");
        Level(() => completions++, Goal(ReachCheckpoint, solid), Goal(ReachCheckpoint, trigger));
        solid.AddComponent<CheckPoint>();
        trigger.AddComponent<CheckPoint>();
        Engine.Step(0.1f);
        // Make tags each object with its name, so only the second collider carries the Player tag.
        Collider car = Make("Car").AddComponent<Collider>(), player = Make("Player").AddComponent<Collider>();

        solid.SendMessage("OnCollisionEnter", new Collision { collider = car });
        trigger.SendMessage("OnTriggerEnter", car);
        solid.SendMessage("OnCollisionEnter", new Collision { collider = player });
        // The car's contacts change nothing; the player's collision hides the solid checkpoint and
        // moves on to the trigger goal without completing the level.
        Assert.Equal((false, true, 0), (solid.activeSelf, trigger.activeSelf, completions));
        trigger.SendMessage("OnTriggerEnter", player);
        Assert.Equal((false, 1), (trigger.activeSelf, completions));
    }

    [Fact]
    public void EnemyClosesInShootsAndDies()
    {
        var enemy = Target(false);
        var launcher = enemy.Gun.GetComponent<WeaponLauncher>();
        // No Player exists during this first step.
        Engine.Step(0.5f);
        var player = Make("Player", 0, 40);
        Engine.Step(0.5f);
        // With the player 40 units away, the path mover stops and the enemy ends a unit closer, at
        // z 1, with no animation yet.
        Assert.Equal((true, 1f, 0), (enemy.GetComponent<hoMove>().stopped, enemy.transform.position.z, enemy.anim.triggers.Count));

        // Puts the player 20 units to the side of the enemy at (0, 0, 1).
        player.transform.position = new Vector3(20, 0, 1);
        Engine.Step(0.5f);
        Engine.Step(0.5f);
        // Two frames later the enemy faces +x toward the player with two triggers set and hasn't
        // fired; the first shot comes on the next frame.
        Assert.Equal((2, "(0.00, 0.00, 1.00) (1.00, 0.00, 0.00)", 0), (enemy.anim.triggers.Count, At(enemy.gameObject), launcher.shots));
        Engine.Step(0.5f);
        Assert.Equal(1, launcher.shots);

        enemy.Die();
        // Last picks the newest match, because Enemy's template ragdoll is also tagged Ragdoll and
        // was created first.
        var ragdoll = GameObject.FindGameObjectsWithTag("Ragdoll").Last();
        // Gun == null and, later, ragdoll == null rely on the stub's ==, which counts a destroyed
        // object as null.
        Assert.Equal((true, false, 1000f, true, 1), (enemy.GetComponent<bl_MiniMapItem>().hidden, enemy.gameObject.activeSelf,
            ragdoll.GetComponentsInChildren<Rigidbody>().Single().velocity.z, enemy.Gun == null, completions));
        Engine.Step(3);
        Assert.True(ragdoll == null);
    }

    [Fact]
    public void VehicleWeaponFiresWithinFortyUnitsOfThePlayer()
    {
        var car = Make("Car").AddComponent<CarWeaponlauncherController>();
        var launcher = (car.fireweapon = Make("Launcher")).AddComponent<WeaponLauncher>();
        Engine.Step(0.1f);
        // The player stands at 41 units, then 39, then goes inactive, and the test expects a
        // single shot across these frames.
        var player = Make("Player", 0, 41);
        Engine.Step(0.1f);
        player.transform.position = new Vector3(0, 0, 39);
        Engine.Step(0.1f);
        player.SetActive(false);
        Engine.Step(0.1f);
        Assert.Equal(1, launcher.shots);
    }

    [Fact]
    public void FlyingCarMovesByItsFlags()
    {
        var car = Make("Car").AddComponent<Carflycontroler>();
        // Facing +x, so forward motion shows up in x.
        car.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
        for (int frame = 0; frame < 2; frame++)
        {
            // Both flags are set again before each frame.
            Carflycontroler.car_trans_check = Carflycontroler.car_trans_up_check = true;
            Engine.Step(0.1f);
        }
        // Two 0.1 s frames give 0.5 along x and 0.2 up, that is 0.25 forward and 0.1 up per frame.
        Assert.Equal("(0.50, 0.20, 0.00) (1.00, 0.00, 0.00)", At(car.gameObject));
    }

    [Fact]
    public void HitsLowerHealthUntilDeath()
    {
        var enemy = Target();
        var health = enemy.gameObject.AddComponent<DamageManager>();
        health.HealthBar = Make("Bar").AddComponent<Image>();
        GameObject car = Make("Car"), buttons = Make("Buttons"), failed = FailedPanel();
        car.AddComponent<RCC_CarControllerV3>();
        car.AddComponent<DamageManager>();
        buttons.AddComponent<RCC_MobileButtons>();
        Engine.Step(0.1f);

        enemy.gameObject.SendMessage("ApplyDamage", 60);
        // 60 damage takes the bar from full to 0.4.
        Assert.Equal(0.4f, health.HealthBar.fillAmount);
        enemy.gameObject.SendMessage("ApplyDamage", 40);
        // The second 40 overshoots by 20, yet hp is expected to end at 0 and the level to complete
        // only once.
        enemy.gameObject.SendMessage("ApplyDamage", 40);
        car.SendMessage("ApplyDamage", 100);
        // The hits land at clock 0.1; this step reaches 2.0, the next 5.0 and the last 5.1.
        Engine.Step(1.9f);
        Assert.Equal((true, 1, 0, false, false), (enemy.dead, completions, health.hp, buttons.activeSelf, failed.activeSelf));
        Engine.Step(3);
        // The failed panel shows within 4.9 s of the car's hit; the enemy object lasts 4.9 s after
        // its death and is gone at 5.0 s.
        Assert.True(failed.activeSelf && enemy.gameObject != null);
        Engine.Step(0.1f);
        Assert.True(enemy.gameObject == null);
    }

    [Fact]
    public void DeathEffectReplacesTheObject()
    {
        GameObject effect = Make("Effect"), failed = FailedPanel(), car = Make("Car"), wall = Make("Wall"), bike = Make("Bike");
        effect.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
        Make("Buttons").AddComponent<RCC_MobileButtons>();
        car.AddComponent<RCC_CarControllerV3>();
        // The car keeps the default rotation choice, while the wall uses its own rotation and may
        // be destroyed.
        car.AddComponent<DamageManager1>().Effect = effect;
        var health = wall.AddComponent<DamageManager1>();
        (health.Effect, health.UseRotationOf, health.CanDestroy) = (effect, DamageManager1.EffectRotations.Self, true);
        var enemy = Target();
        // The enemy and the bike get no Effect.
        enemy.gameObject.AddComponent<DamageManager1>();
        bike.AddComponent<BikeControl>();
        bike.AddComponent<DamageManager1>();
        Engine.Step(0.1f);

        bike.SendMessage("ApplyDamage", 100);
        car.SendMessage("ApplyDamage", 100);
        wall.SendMessage("ApplyDamage", 100);
        enemy.gameObject.SendMessage("ApplyDamage", 100);
        // Hits after death at exactly 0 hp are ignored.
        car.SendMessage("ApplyDamage", 10);
        enemy.gameObject.SendMessage("ApplyDamage", 10);
        // Skip(1) drops the template, leaving two effects at the origin: the car's faces +x like
        // the template, and the wall's faces +z like the wall.
        Assert.Equal("(0.00, 0.00, 0.00) (1.00, 0.00, 0.00) (0.00, 0.00, 0.00) (0.00, 0.00, 1.00)",
            string.Join(" ", GameObject.FindGameObjectsWithTag("Effect").Skip(1).Select(At)));
        Engine.Step(2);
        // A ragdoll count of 2 means Enemy's template plus the one the dead enemy leaves.
        Assert.Equal((false, true, true, true, 1, 2), (car.activeSelf, car != null, wall == null, failed.activeSelf, completions,
            GameObject.FindGameObjectsWithTag("Ragdoll").Length));
    }

    [Fact]
    public void PlayersDeathFailsTheLevelFiveSecondsLater()
    {
        GameObject failed = FailedPanel(), player = Make("Player");
        player.AddComponent<CollisionCheck>();
        player.AddComponent<DamageManager>();
        var anim = player.AddComponent<Animator>();
        // Awake and Start run here, so the hit lands at clock 0.1.
        Engine.Step(0.1f);
        player.SendMessage("ApplyDamage", 100);
        Engine.Step(4.9f);
        // At 4.9 s after death only the Dead trigger is set and the level hasn't failed; by 5.0 s
        // it has.
        Assert.Equal(("Dead", false), (anim.triggers.Single(), failed.activeSelf));
        Engine.Step(0.1f);
        Assert.True(failed.activeSelf);
    }
}
