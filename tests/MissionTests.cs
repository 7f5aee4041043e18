/*
 * Scene-level tests for a helicopter mission. Each test drives the game through the Host helpers,
 * which press keys and run time forward, and then checks the controllers, the PlayerPrefs results
 * and which objects still exist. The topics covered are the skydiver drops, helicopter fire,
 * bullets, the damage rules, rockets, and how the mission is won or lost. Unity objects appear in
 * Assert.True and Assert.False through their bool conversion, which is false once an object is
 * destroyed.
 */
using UnityEngine;
using Xunit;

public class MissionTests
{
    readonly HeliAIController special, firing;
    readonly TankController tank;
    readonly KS_GameController level;
    readonly GameObject diver;

    /// <summary>
    /// xUnit builds a new instance for every Fact, so each test reopens the game and looks up fresh
    /// references. The diver is the command object of the special heli's first skydiver entry.
    /// </summary>
    public MissionTests()
    {
        Game.Open(2);
        special = GameObject.Find("SpecialHeli").GetComponent<HeliAIController>();
        firing = GameObject.Find("FiringHeli").GetComponent<HeliAIController>();
        tank = Game.Find<TankController>();
        level = KS_GameController.Instance;
        diver = special.skyDivers[0].CommandoEnmey;
    }

    /// <summary>
    /// Spawns the prefab at the start point, rotated so its forward axis points at the target.
    /// </summary>
    static GameObject Shoot(GameObject prefab, Vector3 from, Vector3 to) =>
        UnityEngine.Object.Instantiate(prefab, from, Quaternion.LookRotation(to - from));

    /// <summary>
    /// Makes a bare cube of the given side with a box collider, used as a target or as a blocker.
    /// </summary>
    static GameObject Box(string name, Vector3 position, float size)
    {
        var box = new GameObject(name);
        box.transform.position = position;
        box.AddComponent<BoxCollider>().size = Vector3.one * size;
        return box;
    }

    [Fact]
    public void SpecialHeliFliesItsPathAndDropsItsDiverOnlyWherePointsAllow()
    {
        // The diver stays inactive right after PageDown, so the first drop waits for the heli's
        // path.
        Host.Press(KeyCode.PageDown);
        Assert.False(diver.activeSelf);
        Host.Run(1);
        // The heli has left the point it is compared against.
        Assert.NotEqual(new Vector3(30, 2, 100), special.transform.position);
        Host.Run(1.5f);
        // After 2.5 s the heli has reached path point 1, and the diver has dropped there and been
        // detached from the heli.
        Assert.Equal(1, special.GetComponent<hoMove>().currentPoint);
        Assert.True(diver.activeSelf && diver.transform.parent == null);
        Assert.Same(special.skyDivers[0].AlertPos, diver.GetComponent<SkyDiver>().AlertPos);
        Assert.Equal("Destroy Heli", level.ref_GamePlayController.messageTitle.text);
        Host.Press(KeyCode.PageDown);
        // Once the diver is down, 100 damage to the only other enemy is enough to win.
        special.ApplyDamage(100);
        Assert.Equal("GameUp", PlayerPrefs.GetString("GameStatus"));
    }

    [Fact]
    public void PageDownForcesADropOfTheFirstEntryWhoseGroupIsActive()
    {
        var idleGroup = new GameObject("IdleGroup");
        idleGroup.SetActive(false);
        var idle = new HeliAIController.SkyDivers { CommandoEnmey = new GameObject("IdleDiver"), LeveLEnemiesGroup = idleGroup };
        // The idle entry comes first, but its group is inactive, so PageDown must skip it and drop
        // entry 1.
        special.skyDivers = new[] { idle, special.skyDivers[0] };
        special.totalSkyDivers = 2;
        // An empty list leaves no path point that blocks this drop.
        special.skyDivers[1].hoMoveNotDropPoint = new int[0];
        Host.Press(KeyCode.PageDown);
        Assert.True(diver.activeSelf);
        Assert.Equal(1, special.currentSkyDiver);
    }

    [Fact]
    public void FiringHeliShootsTheTankInRangeElseTheCityWhenNothingBlocks()
    {
        Host.Run(6);
        Assert.True(tank.engine.currentPower < 100 && tank.engine.powerBar.fillAmount < 1);

        // A 10-unit cube placed in the firing line. After a 1 s settle, 5 more seconds pass with
        // the tank's power unchanged.
        var wall = Box("Wall", new Vector3(20, 6, 15), 10);
        Host.Run(1);
        float power = tank.engine.currentPower;
        Host.Run(5);
        Assert.Equal(power, tank.engine.currentPower);

        UnityEngine.Object.Destroy(wall);
        // Out of range at x = 500, the tank takes no damage, and a hit effect shows up at the city
        // target instead.
        tank.transform.position = new Vector3(500, 0, 0);
        Host.Run(6);
        Assert.Equal(power, tank.engine.currentPower);
        var city = GameObject.FindGameObjectWithTag("CityTarget").transform.position;
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<ParticleSystem>(), effect => effect.transform.position == city);
    }

    [Fact]
    public void BulletsDamageTheirTargetsWithAnEffectAndGoOnAnyHitOrAfterTheirLifetime()
    {
        var player = Box("Player", new Vector3(-20, 1, 0), 1);
        player.tag = "Player";
        var fps = player.AddComponent<FPSPlayer>();
        var wall = Box("Wall", new Vector3(20, 1, 0), 1);
        var bullet = firing.fire.bulletPrefab;
        // Three bullets aim at the player, the origin and the wall. A fourth flies up into open
        // air.
        var shots = new[] {
            Shoot(bullet, new Vector3(-20, 1, -10), player.transform.position),
            Shoot(bullet, new Vector3(0, 1, -10), Vector3.zero),
            Shoot(bullet, new Vector3(20, 1, -10), wall.transform.position) };
        var astray = Shoot(bullet, new Vector3(0, 50, 0), new Vector3(0, 100, 0));
        Host.Run(0.5f);
        // Both values at 95 show that the player and the object at the origin each took one
        // bullet's damage.
        Assert.Equal((95f, 95f), (fps.hitPoints, tank.engine.currentPower));
        Assert.All(shots, shot => Assert.False(shot));
        Assert.NotNull(wall.GetComponentInChildren<ParticleSystem>());
        Assert.NotNull(GameObject.Find("BulletHit(Clone)"));
        // The stray bullet still exists at 0.5 s and is gone after 4.5 s, which shows its
        // lifetime.
        Assert.True(astray);
        Host.Run(4);
        Assert.False(astray);
    }

    [Fact]
    public void HeliDamageShowsOnItsBarAndAtZeroItCrashesReportsAndGoes()
    {
        firing.ApplyDamage(40);
        Assert.True(firing.engine.powerBar.transform.parent.gameObject.activeSelf);
        // 40 damage leaves a fill of 0.6, checked to 3 decimals, and reveals the bar's parent.
        Assert.Equal(0.6f, firing.engine.powerBar.fillAmount, 3);
        firing.ApplyDamage(60);
        // The second 60 goes past zero. Enemies killed and score must still count only one kill.
        firing.ApplyDamage(60);
        Host.Frame();
        // This needs a non-kinematic Rigidbody and a removed hoMove, so the heli falls instead of
        // following its path.
        Assert.False(firing.GetComponent<Rigidbody>().isKinematic || firing.GetComponent<hoMove>());
        Assert.Equal((1, 100), (level.enemiesKilled, level.ref_GamePlayController.score));
        float height = firing.transform.position.y;
        Host.Run(1);
        Assert.True(firing.transform.position.y < height && firing.gameObject.GetComponentInChildren<ParticleSystem>());
        // 3.1 s after the crash, the heli is destroyed.
        Host.Run(2.1f);
        Assert.False(firing);

        // With the None destroy type, damage is ignored and power stays at 100.
        special.heliDestroyType = HeliAIController.HeliDestroyType.None;
        special.ApplyDamage(100);
        Assert.Equal(100, special.engine.currentPower);
    }

    [Fact]
    public void DamageManagerPassesBodyHitsOnAndHeadShotsDeal210WithBonusAndSound()
    {
        Host.Run(3);
        var sky = diver.GetComponent<SkyDiver>();
        var body = GameObject.Find("Body").GetComponent<KS_DamageManager>();
        var head = GameObject.Find("Head").GetComponent<KS_DamageManager>();
        body.ApplyDamage(30, Vector3.zero, Vector3.zero, null, true, false);
        body.typeOfEnemy = KS_DamageManager.Type.Normal;
        body.ApplyDamage(10, Vector3.zero, Vector3.zero, null, true, false);
        // 60 holds only if both body hits, before and after switching to Normal, pass their damage
        // on in full.
        Assert.Equal(60, sky.health);
        body.damageGameObject = null;
        // Without a damageGameObject, the hit only logs a message and health stays the same.
        Assert.Contains("reference missing", Game.Output(() => body.ApplyDamage(10, Vector3.zero, Vector3.zero, null, true, false)));
        Assert.Equal(60, sky.health);

        head.ApplyDamage(1, Vector3.zero, Vector3.zero, null, true, false);
        // A 1-point head shot still deals 210: 60 − 210 = −150. It counts one kill and adds a
        // bonus of 50.
        Assert.Equal((-150f, 1, 50), (sky.health, level.enemiesKilled, level.ref_GamePlayController.bonus));
        Assert.Equal(head.headShot, GameObject.Find("One shot audio").GetComponent<AudioSource>().lastPlayed);
    }

    [Fact]
    public void SkyDiverGoesToItsAlertPositionAndDiesOnceAsAKill()
    {
        Host.Run(8);
        Assert.Equal(special.skyDivers[0].AlertPos.position, diver.transform.position);
        var sky = diver.GetComponent<SkyDiver>();
        sky.damageHit(100);
        // The second fatal hit must not add another kill.
        sky.damageHit(100);
        Host.Frame();
        Assert.Equal(1, level.enemiesKilled);
        Assert.False(diver);
    }

    [Fact]
    public void TankFiresOnFAndIsDestroyedOnceLosingTheMission()
    {
        Host.Press(KeyCode.F);
        Assert.True(Game.Find<Rocket>());
        tank.Damage(60);
        // 60 damage leaves a fill of 0.4.
        Assert.Equal(0.4f, tank.engine.powerBar.fillAmount, 3);
        tank.Damage(60);
        // The tank is already at zero, so HeliDestroy here ends in GameOver, not GameUp.
        level.HeliDestroy();
        Assert.Equal((0, "GameOver"), (tank.engine.currentPower, PlayerPrefs.GetString("GameStatus")));
        Host.Run(0.1f);
        Assert.True(Game.Find<GameOver>() && Game.Find<GameController>());
    }

    [Fact]
    public void RocketFliesForwardAt150AndGoesAfterItsTimeout()
    {
        Host.Press(KeyCode.F);
        var rocket = Game.Find<Rocket>();
        Host.Run(0.5f);
        // At 150 units/s, 0.5 s gives 75 units. The comparison uses 0 decimal places.
        Assert.Equal(77, rocket.transform.position.z, 0);
        Host.Run(3.6f);
        Assert.False(rocket);
    }

    [Fact]
    public void RagdollLosesItsColliderThenGoes()
    {
        var ragdoll = Game.Find<KS_RagdollControl>().gameObject;
        Host.Run(1.1f);
        Assert.False(ragdoll.GetComponent<BoxCollider>());
        Host.Run(4);
        Assert.False(ragdoll);
    }

    [Fact]
    public void RocketsDownTheDiverAndTheSpecialHeliAndTheMenuShowsMissionComplete()
    {
        Host.Run(5);
        Host.Press(KeyCode.F);
        Host.Run(1);
        Assert.Equal(50, level.ref_GamePlayController.bonus);
        Host.Press(KeyCode.F);
        Host.Run(1);
        Assert.True(Game.Find<GameUp>() && !Game.Find<GameOver>());
        Assert.Equal((100, 50, 500, 20, 10), (PlayerPrefs.GetInt("PlayerGameScore"), PlayerPrefs.GetInt("LevelBonus"),
            PlayerPrefs.GetInt("CashReward"), PlayerPrefs.GetInt("GoldReward"), PlayerPrefs.GetInt("XpReward")));
    }

    [Fact]
    public void AllEnemiesDownWinsTheMission()
    {
        Host.Run(3);
        diver.GetComponent<SkyDiver>().damageHit(100);
        // Downing only the diver leaves the firing heli, so the mission is not over yet.
        Assert.False(GamePlayController.isOver);
        firing.ApplyDamage(100);
        Assert.Equal("GameUp", PlayerPrefs.GetString("GameStatus"));
        Host.Run(0.1f);
        Assert.True(Game.Find<GameUp>());
    }
}
