using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part of Unity's editor work: builds the "Controller" and "Dungeon" scenes in code and
/// registers the prefabs that the scripts load from Resources. Everything else they load is a
/// blank placeholder.
/// </summary>
public static class Scenes
{
    static readonly string[] Characters = { "M0", "W0", "M1", "W1", "M2", "W2", "M3", "W3", "M4", "W4", "M5", "W5", "M6", "W6" };

    public static void Register()
    {
        SceneManager.Register("Controller", Controller);
        SceneManager.Register("Dungeon", Dungeon);
        foreach (string name in Characters)
        {
            GameObject character = Make(name);
            character.AddComponent<Animator>();
            Make("RightWeapon", character);
            Resources.Register("Models/Characters/" + name + "/" + name, character);
        }
        Resources.Register("Models/Monesters/Angle/Angle", Monster());
        Resources.Register("UI/PlayerController", Hud());
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        g.transform.SetParent(parent == null ? null : parent.transform, false);
        if (!active) g.SetActive(false);
        return g;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static AudioSource Sound(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<AudioSource>();
    }

    static GameObject MainCamera()
    {
        GameObject camera = Make("Main Camera", null, true, "MainCamera");
        camera.AddComponent<Camera>();
        return camera;
    }

    /// <summary>The lobby: GameController with its windows, texts and sounds.</summary>
    static void Controller()
    {
        MainCamera();
        GameObject root = Make("GameController", null, true, "GameController");
        GameController gc = root.AddComponent<GameController>();
        Menu menu = root.AddComponent<Menu>();
        Store store = root.AddComponent<Store>();
        OutGame outGame = root.AddComponent<OutGame>();
        Fight fight = root.AddComponent<Fight>();
        gc.LoadingScreen = Make("LoadingScreen", null, false);
        gc.LoadingScreenNotes = new[] { "Each fight costs one crystal.", "The scythe's third skill strikes twice." };
        gc.LoadingScreenNotesText = Label("LoadingNote", root);
        gc.pos = Make("pos");
        gc.EnterNameUI = Make("EnterName", null, false);
        gc.BookSound = Sound("BookSound", root);
        gc.ClickSound = Sound("ClickSound", root);
        gc.CoinsSound = Sound("CoinsSound", root);
        gc.ErrorSound = Sound("ErrorSound", root);
        gc.DailyRewardsUI = Make("DailyRewards", null, false);
        gc.DailyRewards = Enumerable.Range(1, 5).Select(day => Make("Day" + day, gc.DailyRewardsUI, false)).ToArray();
        outGame.Name = Label("Name", root);
        outGame.Coins = Label("Coins", root);
        outGame.Crystal = Label("Crystal", root);
        outGame.Avatar = Make("Avatar", root).AddComponent<Image>();
        menu.Windows = new[] { "Store", "Levels", "Settings", "Achievements", "Market" }.Select(name => Make(name, null, false)).ToArray();

        GameObject storeWindow = menu.Windows[0];
        store.Name = Label("ItemName", storeWindow);
        store.Price = Label("ItemPrice", storeWindow);
        store.BuyButton = Make("Buy", storeWindow);
        store.EquipButton = Make("Equip", storeWindow);

        GameObject levels = menu.Windows[1];
        menu.selectMode = levels.AddComponent<SelectMode>();
        menu.selectMode.Options = Make("Options", levels);
        menu.selectMode.KillMonesters = LevelList("KillMonesters", "KillLevel", levels, fight);
        menu.selectMode.SearchCrystals = LevelList("SearchCrystals", "CrystalLevel", levels, fight);
        fight.ErrorText = Label("Error", levels);

        menu.DeleteDataUI = Make("DeleteData", menu.Windows[2], false);
        foreach (string key in new[] { "50Kills", "250Kills", "500Kills", "1000Kills", "1500Kills", "2000Kills", "0Link" })
        {
            Achievements row = Make(key, menu.Windows[3]).AddComponent<Achievements>();
            row.ID = int.Parse(new string(key.TakeWhile(char.IsDigit).ToArray()));
            row.Mode = key.Substring(row.ID.ToString().Length);
            row.CompletedMissionUI = Make("Completed", row.gameObject, false);
            row.ReceiptButton = Make("ReceiptButton", row.gameObject, false);
            row.OpenLinkButton = Make("OpenLinkButton", row.gameObject, false);
            row.NameText = Label("Mission", row.gameObject);
            row.StateText = Label("State", row.gameObject);
            row.RewardText = Label("Reward", row.gameObject);
        }
        menu.HPMPStore = Make("HPMPStore", menu.Windows[4]);
        menu.CoinsStore = Make("CoinsStore", menu.Windows[4], false);

        GameObject logo = Make("Logo");
        logo.AddComponent<Image>();
        logo.AddComponent<GIFAnimation>().Sprites = Enumerable.Range(0, 3).Select(i => Resources.Load<Sprite>("UI/Logo" + i)).ToArray();
        GameObject shadow = Make("NameShadow");
        shadow.AddComponent<Text>();
        shadow.AddComponent<ShadowText>().Original = outGame.Name;
        Joystick demo = Stick<FloatingJoystick>("DemoJoystick", null, 1600, 300);
        Make("Player2D").AddComponent<Player2DExample>().joystick = demo;
        Make("Player3D").AddComponent<Player3DExample>().joystick = demo;
    }

    static GameObject LevelList(string mode, string prefix, GameObject levels, Fight fight)
    {
        GameObject list = Make(mode, levels, false);
        for (int level = 1; level <= 3; level++)
        {
            GameLevelInfo info = Make(prefix + level, list).AddComponent<GameLevelInfo>();
            info.Level = level;
            info.Mode = mode;
            info.fight = fight;
            info.Lock = Make("Lock", info.gameObject);
        }
        return list;
    }

    static T Stick<T>(string name, GameObject parent, float x, float y) where T : Joystick, new()
    {
        T stick = Make(name, parent).AddComponent<T>();
        stick.background = (RectTransform)new GameObject("Background", typeof(RectTransform)).transform;
        stick.background.SetParent(stick.transform, false);
        stick.background.position = new Vector3(x, y, 0);
        stick.background.sizeDelta = new Vector2(200, 200);
        stick.handle = (RectTransform)new GameObject("Handle", typeof(RectTransform)).transform;
        stick.handle.SetParent(stick.background, false);
        return stick;
    }

    /// <summary>The dungeon: hero, camera with bloom, SceneController with its levels, a pause panel and "Res".</summary>
    static void Dungeon()
    {
        GameObject camera = MainCamera();
        Slashes_MobileBloom bloom = camera.AddComponent<Slashes_MobileBloom>();
        bloom.enabled = false;
        camera.AddComponent<CameraBloom>().bloom = bloom;

        GameObject hero = Make("Player", null, true, "Player");
        hero.AddComponent<CharacterController>().radius = 2;
        hero.AddComponent<Animator>();
        Sounds sounds = hero.AddComponent<Sounds>();
        foreach (var field in typeof(Sounds).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
        {
            field.SetValue(sounds, Sound(field.Name, hero));
        }
        hero.AddComponent<PlayerMove>().sounds = sounds;
        Make("ModelMat", hero);
        Make("RightWeapon", hero);

        GameObject res = Make("Res", null, true, "Res");
        res.transform.position = new Vector3(0, 0, -30);
        res.AddComponent<Collider>().radius = 2;
        GameObject pause = Make("Pause");
        pause.AddComponent<RestartGame>().OutUI = Make("PausePanel", pause, false);

        SceneController scene = Make("SceneController").AddComponent<SceneController>();
        scene.MonestersLevels = new GameObject[3];
        scene.CrystalsLevels = new GameObject[3];
        for (int level = 1; level <= 3; level++)
        {
            GameObject monsters = Make("MonestersLevel" + level, null, false);
            MonestersCount count = monsters.AddComponent<MonestersCount>();
            count.Monsters = Enumerable.Range(0, level + 1).Select(i =>
            {
                GameObject monster = Object.Instantiate(Resources.Load<GameObject>("Models/Monesters/Angle/Angle"), new Vector3(i * 4 - level * 2, 0, 15), Quaternion.identity);
                monster.transform.SetParent(monsters.transform, true);
                return monster;
            }).ToArray();
            count.Count = count.Monsters.Length;
            scene.MonestersLevels[level - 1] = monsters;

            GameObject crystals = Make("SearchCrystalsLevel" + level, null, false);
            for (int i = 0; i < 10; i++)
            {
                GameObject crystal = Make("Crystal" + i, crystals, true, "Crystal");
                crystal.transform.position = new Vector3(i % 5 * 8 - 16, 0, 10 + i / 5 * 10);
                crystal.AddComponent<Collider>().radius = 1;
                crystal.AddComponent<Crystal>();
            }
            scene.CrystalsLevels[level - 1] = crystals;
        }
    }

    /// <summary>"Models/Monesters/Angle/Angle": Enemy on the root, its collider on a child tagged "Enemy".</summary>
    static GameObject Monster()
    {
        GameObject monster = Make("Angle");
        Enemy enemy = monster.AddComponent<Enemy>();
        monster.AddComponent<Animator>();
        GameObject body = Make("Collider", monster, true, "Enemy");
        body.AddComponent<Collider>().radius = 1;
        body.AddComponent<EnemyCollider>().enemy = enemy;
        return monster;
    }

    /// <summary>"UI/PlayerController": the HUD with both skill sets, game over panels, ads and joysticks.</summary>
    static GameObject Hud()
    {
        GameObject hud = Make("PlayerController", null, true, "PlayerController");
        PlayerController ctrl = hud.AddComponent<PlayerController>();
        GameOver over = hud.AddComponent<GameOver>();
        hud.AddComponent<SwordSkills>();
        hud.AddComponent<ScytheSkills>();
        over.interstitialAds = hud.AddComponent<InterstitialAds>();
        over.interstitialAds.AdUnitId = "level-end";
        ctrl.Click = Sound("Click", hud);
        ctrl.joystick = Stick<FixedJoystick>("Joystick", hud, 200, 200);
        ctrl.cameraJoystick = Stick<FloatingJoystick>("CameraJoystick", hud, 1600, 200);
        ctrl.KillsText = Label("Kills", hud);
        ctrl.HPText = Label("HP", hud);
        ctrl.TimerText = Label("Timer", hud);
        over.WinUI = Make("WinUI", hud, false);
        over.WinKills = Label("Kills", over.WinUI);
        over.WinKillsReward = Label("KillsReward", over.WinUI);
        over.WinLevelReward = Label("LevelReward", over.WinUI);
        over.LoseUI = Make("LoseUI", hud, false);
        over.LoseKills = Label("Kills", over.LoseUI);
        over.LoseKillsReward = Label("KillsReward", over.LoseUI);
        over.LoseLevelReward = Label("LevelReward", over.LoseUI);
        return hud;
    }
}
