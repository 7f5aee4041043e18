using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the menu scene (build index 1) and the mission scene (build index 2) as loading their scene
/// files would: objects, components and the fields the inspector sets, nothing else.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.Register(1, Menu);
        Host.Register(2, Mission);
    }

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var g = new GameObject(name, components);
        if (parent != null)
            g.transform.SetParent(parent, false);
        return g;
    }

    static GameObject UI(string name, Transform parent) => Make(name, parent, typeof(RectTransform));

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = UI(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Bar(string name, Transform parent) => UI(name, parent).AddComponent<Image>();
    static AudioClip Clip(string name) => new AudioClip { name = name };

    static GameObject Box(string name, Vector3 position, Vector3 size, string tag = "Untagged", Transform parent = null)
    {
        var g = Make(name, parent);
        g.tag = tag;
        g.transform.localPosition = position;
        g.AddComponent<BoxCollider>().size = size;
        return g;
    }

    static GameObject Effect(string name)
    {
        var effect = Host.Prefab(name);
        effect.AddComponent<ParticleSystem>();
        return effect;
    }

    public static void Menu()
    {
        var canvas = UI("Canvas", null);
        var header = UI("GameController", canvas.transform);
        var gc = header.AddComponent<GameController>();
        header.AddComponent<GameControllerSingleton>();
        gc.callback = Label("Callback", header.transform);
        gc.lvlTxt = Label("Level", header.transform);
        gc.xpText = Label("XP", header.transform);
        gc.xpBar = Bar("XPBar", header.transform);
        gc.energyBar = Bar("EnergyBar", header.transform);
        gc.goldTxt = Label("Gold", header.transform);
        gc.cashTxt = Label("Cash", header.transform);
        gc.scoreTxt = Label("Score", header.transform);
        gc.FreeCash = UI("FreeCash", header.transform);
        gc.Menues = new[] { "MainMenu", "SeasonSelection", "MissionSelection", "Tasks", "GunStore", "MoreGames", "GameStore", "Settings" }
            .Select(name => Group(name, header.transform)).ToArray();
        gc.Tasks = new[] { "DailyTasks", "GameAch" }.Select(name => Group(name, gc.Menues[3].transform)).ToArray();
        gc.CashEffect = UI("CashEffect", header.transform).AddComponent<ParticleSystem>();
        gc.GoldEffect = UI("GoldEffect", header.transform).AddComponent<ParticleSystem>();
        gc.popup = PopUp();
        gc.GameUp = EndScreen("GameUp", false);
        gc.GameOver = EndScreen("GameOver", true);

        var buttons = UI("Buttons", canvas.transform);
        buttons.AddComponent<AudioSource>();
        var actions = buttons.AddComponent<ButtonClickActions>();
        actions.ClickSound = Clip("click");
        actions.Sounds = Switch("Sounds", buttons.transform);
        actions.Musics = Switch("Musics", buttons.transform);
        actions.MusicSource = Make("Music", null, typeof(AudioSource)).GetComponent<AudioSource>();
        actions.MusicSource.clip = Clip("music");

        Make("GameDataReader", null, typeof(GameDataReader));
        Make("AdsManager", null, typeof(AdsManager));
    }

    static GameObject Group(string name, Transform parent)
    {
        var g = UI(name, parent);
        g.AddComponent<CanvasGroup>().alpha = 0;
        return g;
    }

    static Toggle Switch(string name, Transform parent)
    {
        var toggle = UI(name, parent).AddComponent<Toggle>();
        Bar(name + "Off", toggle.transform);
        Label(name + "Label", toggle.transform);
        return toggle;
    }

    static GameObject PopUp()
    {
        var popup = Host.Prefab("PopUp", typeof(RectTransform), typeof(AudioSource));
        var generic = popup.AddComponent<GenericPopUp>();
        generic.title = Label("Title", popup.transform);
        generic.msg = Label("Message", popup.transform);
        generic.buttonText = Label("Button", popup.transform);
        generic.clicked = Clip("clicked");
        generic.popupSound = Clip("popup");
        return popup;
    }

    // The mission complete screen, or with over the game over screen.
    static GameObject EndScreen(string name, bool over)
    {
        var screen = Host.Prefab(name, typeof(RectTransform), typeof(AudioSource));
        var up = screen.AddComponent<GameUp>();
        if (over)
            screen.AddComponent<GameOver>();
        var t = screen.transform;
        up.Title = Label("Title", t, over ? "Mission Failed" : "Mission Complete").gameObject;
        up.ScoreObject = UI("ScoreObject", t);
        up.ScoreTxt = Label("ScoreValue", up.ScoreObject.transform);
        up.BonusObject = UI("BonusObject", t);
        up.BonusRewardCash = Label("BonusValue", up.BonusObject.transform);
        up.ContinueBtn = Label("ContinueButton", t, "Continue").gameObject;
        if (!over)
        {
            up.RewardPanel = UI("RewardPanel", t);
            up.LevelRewardCash = Label("RewardCash", up.RewardPanel.transform);
            up.LevelRewardGold = Label("RewardGold", up.RewardPanel.transform);
            up.DoubleRewardBtn = Label("DoubleRewardButton", t, "Double Reward").gameObject;
            up.CollectButtton = Label("CollectButton", t, "Collect").gameObject;
            up.XPReward = Label("XPLevel", t);
            up.XPNeededTxt = Label("XPNeeded", t);
            up.xpBar = Bar("XPBar", t);
        }
        up.LvLParticles = UI("LvLParticles", t).AddComponent<ParticleSystem>();
        up.messageBox = UI("MessageBox", t);
        up.messageBox.AddComponent<MessageBoxSady>().message = Label("MessageText", up.messageBox.transform);
        up.messageBox.SetActive(false);
        up.audioSource = screen.GetComponent<AudioSource>();
        up.audioSource2 = UI("TypeWriter", t).AddComponent<AudioSource>();
        up.LevelTitle = Clip("level title");
        up.hitSound = Clip("hit");
        up.TypeWriteSound = Clip("type writer");
        return screen;
    }

    // The tank fires along +z at a height of 2: through the sky diver's alert position (0, 0, 50), whose
    // head is 2 up, and the special helicopter's second waypoint (0, 2, 100).
    public static void Mission()
    {
        Make("Main Camera", null, typeof(Camera)).tag = "MainCamera";
        Box("City", new Vector3(0, 5, -60), new Vector3(40, 10, 20), "CityTarget");
        var hud = UI("HUD", null);
        var manager = Make("LevelManager", null);
        var gameplay = manager.AddComponent<GamePlayController>();
        gameplay.messageTitle = Label("MessageTitle", hud.transform);
        gameplay.messageText = Label("MessageText", hud.transform);
        gameplay.cashReward = 500;
        gameplay.goldReward = 20;
        gameplay.xpReward = 10;

        var tank = Box("Tank", new Vector3(0, 0, 0), new Vector3(3, 2, 5), "Tank");
        tank.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);
        tank.AddComponent<TankController>().engine = new TankController.Engine { powerBar = Bar("TankPower", hud.transform) };
        var gun = tank.AddComponent<RTC_TankGunController>();
        gun.barrel = Make("Barrel", tank.transform).transform;
        gun.barrel.localPosition = new Vector3(0, 2, 2);
        gun.projectile = Shot("Rocket", 100, new Vector3(1, 1, 3), "Head", "Enemy", "Heli");
        gun.projectile.tag = "Tank";
        gun.projectile.AddComponent<Rocket>();
        gun.projectile.GetComponent<Rigidbody>().isKinematic = true;

        var level = manager.AddComponent<KS_GameController>();
        level.playerType = KS_GameController.PlayerType.Tank;
        level.controls = new KS_GameController.Controls { tankControls = new KS_GameController.TankControls { player = tank } };
        level.ref_GamePlayController = gameplay;
        level.levelEnemies = 2;

        var path = Make("Path", null).AddComponent<PathManager>();
        path.waypoints = new[] { new Vector3(30, 2, 100), new Vector3(0, 2, 100) }
            .Select((p, i) => { var w = Make("Waypoint" + i, path.transform); w.transform.position = p; return w.transform; }).ToArray();

        var special = Heli("SpecialHeli", path.waypoints[0].position, path, hud.transform);
        special.heliDestroyType = HeliAIController.HeliDestroyType.SpecialType;
        special.heliTask = HeliAIController.HeliTask.SkyDivers;
        special.taskDependency = HeliAIController.TaskDependencies.HoMove_Point;
        special.startMove = true;
        special.pathPointDelay = true;
        special.delayTime = 60;
        var diver = Make("SkyDiver", special.transform);
        diver.AddComponent<SkyDiver>();
        Hitbox("Body", new Vector3(0, 0.5f, 0), "Enemy", diver);
        Hitbox("Head", new Vector3(0, 2, 0), "Head", diver);
        diver.SetActive(false);
        special.skyDivers = new[] { new HeliAIController.SkyDivers {
            CommandoEnmey = diver, LeveLEnemiesGroup = Make("Enemies", null), AlertPos = Make("AlertPos", null).transform, hoMoveNotDropPoint = new[] { 0 } } };
        special.skyDivers[0].AlertPos.position = new Vector3(0, 0, 50);

        var firing = Heli("FiringHeli", new Vector3(40, 15, 30), path, hud.transform);
        firing.heliDestroyType = HeliAIController.HeliDestroyType.EnemiesType;
        firing.heliTask = HeliAIController.HeliTask.Fire;
        firing.taskDependency = HeliAIController.TaskDependencies.Time;
        firing.dependencyTime = 2;
        firing.skyDivers = new HeliAIController.SkyDivers[0];
        firing.fire.bulletPrefab = Shot("Bullet", 5, new Vector3(0.5f, 0.5f, 0.5f), "Tank", "Player", "CityTarget");
        firing.fire.bulletPrefab.tag = "Bullet";
        firing.fire.bulletPrefab.GetComponent<Rigidbody>().useGravity = false;

        var ragdoll = Box("Ragdoll", new Vector3(-50, 0, 0), Vector3.one);
        var control = ragdoll.AddComponent<KS_RagdollControl>();
        control.destroy = true;
    }

    static GameObject Shot(string name, float damage, Vector3 size, params string[] targets)
    {
        var shot = Host.Prefab(name, typeof(Rigidbody));
        shot.AddComponent<BoxCollider>().size = size;
        var mover = shot.AddComponent<KS_BulletMover>();
        mover.Lifetime = 4;
        mover.damage = damage;
        mover.targetTag = targets;
        mover.hitEffect = Effect(name + "Hit");
        return shot;
    }

    static void Hitbox(string name, Vector3 position, string tag, GameObject diver)
    {
        var part = Box(name, position, Vector3.one, tag, diver.transform);
        var damage = part.AddComponent<KS_DamageManager>();
        damage.typeOfEnemy = KS_DamageManager.Type.SkyDiver;
        damage.damageGameObject = diver;
        damage.headShot = Clip("head shot");
    }

    static HeliAIController Heli(string name, Vector3 position, PathManager path, Transform hud)
    {
        var g = Box(name, position, new Vector3(6, 3, 10), "Heli");
        g.AddComponent<Rigidbody>().isKinematic = true;
        g.AddComponent<AudioSource>();
        var mover = g.AddComponent<hoMove>();
        mover.pointMessage = "HeliHoMovePoint";
        mover.speed = 15;
        var heli = g.AddComponent<HeliAIController>();
        heli.path = path;
        var bar = UI(name + "PowerBar", hud);
        bar.SetActive(false);
        heli.engine = new HeliAIController.Engine { power = 100, powerBar = Bar(name + "Power", bar.transform), fireParticle = Effect("Fire"), destroySound = Clip("crash") };
        heli.fire = new HeliAIController.FireGameObject { firePoint = Make("FirePoint", g.transform), range = 150, fireSound = Clip("shot") };
        heli.fire.firePoint.transform.localPosition = new Vector3(0, -3, 0);
        return heli;
    }
}
