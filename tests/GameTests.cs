/*
 * Drives the game end to end through the engine host. Each test instance loads the Empty scene,
 * wipes PlayerPrefs and the engine's error list, then loads Controller. Dispose fails the test if
 * any frame recorded an error. Helpers find active objects by name, reach the lobby scripts on
 * GameController and the spawned player controller, and set the weapon, mode and level prefs
 * before loading Dungeon. Tests call the scripts' public methods or feed pointer events to
 * joysticks, advance time with Engine.Frame or Engine.Run, and assert on prefs, animator states,
 * positions and shown objects. Parallel runs are off because the engine, scenes and PlayerPrefs
 * are static and shared.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of the game, run through the example's scenes and prefabs as the host runs them.
/// Each test starts from a first open with empty PlayerPrefs; no message may throw.
/// </summary>
public class GameTests : System.IDisposable
{
    /// <summary>
    /// Runs once per test run: the game's own scene builders plus an Empty scene whose builder adds
    /// nothing, used to clear whatever scene the last test left.
    /// </summary>
    static GameTests()
    {
        Scenes.Register();
        SceneManager.Register("Empty", () => { });
    }

    /// <summary>
    /// The order is Empty, then the wipe, then Controller. The Controller load therefore meets
    /// empty PlayerPrefs, and the error list holds only what this test causes.
    /// </summary>
    public GameTests()
    {
        Load("Empty");
        PlayerPrefs.DeleteAll();
        Engine.Errors.Clear();
        Load("Controller");
    }

    /// <summary>
    /// Runs after every test, so an error logged in any frame fails the test even when all its
    /// asserts passed.
    /// </summary>
    public void Dispose() { Assert.Empty(Engine.Errors); }

    /// <summary>
    /// LoadScene only records a pending scene, so nothing switches until frames run; 0.2 s of
    /// frames also lets the new scene's scripts start.
    /// </summary>
    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Run(0.2f);
    }

    /// <summary>
    /// First throws when no active object has the name, and Shown is the non-throwing check.
    /// Inactive objects are skipped, so a hidden window of the same name never matches.
    /// </summary>
    static GameObject Find(string name) { return Engine.Objects.First(g => g.activeInHierarchy && g.name == name); }
    static bool Shown(string name) { return Engine.Objects.Any(g => g.activeInHierarchy && g.name == name); }
    static T Lobby<T>() { return Find("GameController").GetComponent<T>(); }
    static PlayerController Ctrl { get { return Find("PlayerController(Clone)").GetComponent<PlayerController>(); } }
    /// <summary>
    /// Built anew on each read, so it reflects monsters spawned, hidden or destroyed since the last
    /// one.
    /// </summary>
    static Enemy[] Monsters { get { return Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Enemy>()).Where(e => e != null).ToArray(); } }

    /// <summary>
    /// The prefs are set before the load so the Dungeon scene's scripts find them when they start;
    /// level 1 is forced each time.
    /// </summary>
    static void Dungeon(string mode, string weapon = "Ice Sword")
    {
        PlayerPrefs.SetString("Weapon", weapon);
        PlayerPrefs.SetString("Mode", mode);
        PlayerPrefs.SetInt("CurrentLevel", 1);
        Load("Dungeon");
    }

    /// <summary>
    /// Sends only a pointer-down at the point. The tests use it both to touch a stick and to move
    /// one already touched, and send OnDrag or OnPointerUp themselves.
    /// </summary>
    static void Drag(Joystick stick, float x, float y)
    {
        stick.OnPointerDown(new PointerEventData { position = new Vector2(x, y) });
    }

    /// <summary>
    /// The first Frame builds the lobby; the second lets its controller seed the prefs and ask for
    /// a reload. The first controller is then destroyed and not ready, and a destroyed object
    /// compares equal to null. After the reload runs, the new controller is ready. Gold set to 5
    /// survives a further load, so seeding happens only on empty prefs.
    /// </summary>
    [Fact]
    public void FirstOpenSeedsPrefsAndReloadsOnce()
    {
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("Controller");
        Engine.Frame();
        GameController gc = Lobby<GameController>();
        Engine.Frame();
        Assert.False(gc.IsReady);
        Assert.True(gc == null);
        Assert.Equal(888888888, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("Ice Sword", PlayerPrefs.GetString("Weapon"));
        Engine.Run(0.2f);
        Assert.True(Lobby<GameController>().IsReady);
        PlayerPrefs.SetInt("Gold", 5);
        Load("Controller");
        Assert.Equal(5, PlayerPrefs.GetInt("Gold"));
    }

    [Fact]
    public void LobbyShowsPrefsAndEquippedCharacter()
    {
        Assert.Equal("M0", Find("Name").GetComponent<Text>().text);
        Assert.Equal("888888888", Find("Coins").GetComponent<Text>().text);
        GameObject hero = Find("M0(Clone)");
        Assert.Equal("pos", hero.transform.parent.name);
        Assert.Equal("Idle Sword", hero.GetComponent<Animator>().State);
        Assert.Equal("Ice Sword(Clone)", Find("RightWeapon").transform.GetChild(0).name);
        Assert.Equal("M0", Find("Avatar").GetComponent<Image>().sprite.name);
    }

    /// <summary>
    /// Day1 shows on a first open, and after receipting it stays hidden across a reload. With Day
    /// rewritten to "0/0" and DailyReward at 2, the next load is expected to show Day3 with gold at
    /// the seed plus 50000.
    /// </summary>
    [Fact]
    public void DailyRewardsGoOnceADayInOrder()
    {
        Assert.True(Shown("Day1"));
        Assert.Contains("State:Exists", PlayerPrefs.GetString("Characters[1]"));
        Lobby<GameController>().ReceiptDailyReward();
        Assert.False(Shown("DailyRewards"));
        Load("Controller");
        Assert.False(Shown("DailyRewards"));
        PlayerPrefs.SetString("Day", "0/0");
        PlayerPrefs.SetInt("DailyReward", 2);
        Load("Controller");
        Assert.True(Shown("Day3"));
        Assert.Equal(888888888 + 50000, PlayerPrefs.GetInt("Gold"));
    }

    [Fact]
    public void MenuShowsOnlyTheChosenWindow()
    {
        Lobby<Menu>().Market();
        Assert.True(Shown("Market"));
        Lobby<Menu>().Settings();
        Assert.True(Shown("Settings"));
        Assert.False(Shown("Market"));
        Lobby<Menu>().Close();
        Assert.False(Shown("Settings"));
    }

    /// <summary>
    /// Two Next calls from the first weapon reach Dark Scythe, and buying costs 1300000 gold. Back
    /// returns the listing to Ice Sword. After Close and one frame, pos holds exactly one
    /// character, so the old one was replaced, and it now idles with the scythe.
    /// </summary>
    [Fact]
    public void StoreBuysAndEquipsTheScythe()
    {
        Lobby<Menu>().Store();
        Store store = Lobby<Store>();
        store.Weapons();
        store.Next();
        store.Next();
        Assert.Equal("Dark Scythe", Find("ItemName").GetComponent<Text>().text);
        Assert.True(Shown("Buy"));
        store.Buy();
        Assert.Equal(888888888 - 1300000, PlayerPrefs.GetInt("Gold"));
        store.Equip();
        Assert.Equal("Dark Scythe", PlayerPrefs.GetString("Weapon"));
        store.Back();
        Assert.Equal("Ice Sword", Find("ItemName").GetComponent<Text>().text);
        store.Close();
        Engine.Frame();
        Assert.Equal(1, Find("pos").transform.childCount);
        Assert.Equal("Idle Scythe", Find("M0(Clone)").GetComponent<Animator>().State);
    }

    /// <summary>
    /// From 13000 gold the two buys together use all of it. A third buy with 0 gold leaves HP at
    /// 11.
    /// </summary>
    [Fact]
    public void MarketSellsHPAndMPOnlyForEnoughGold()
    {
        PlayerPrefs.SetInt("Gold", 13000);
        Lobby<Menu>().BuyHP();
        Lobby<Menu>().BuyMP();
        Assert.Equal(11, PlayerPrefs.GetInt("HP"));
        Assert.Equal(11, PlayerPrefs.GetInt("MP"));
        Lobby<Menu>().BuyHP();
        Assert.Equal(11, PlayerPrefs.GetInt("HP"));
        Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
    }

    /// <summary>
    /// The level is forced to 0 before the reload, so getting 2 back shows it is restored from the
    /// kept setting on load. Bloom follows the Quality pref within one frame in the dungeon.
    /// </summary>
    [Fact]
    public void QualityIsKeptAndDrivesBloom()
    {
        Lobby<Menu>().HightQuality();
        QualitySettings.SetQualityLevel(0);
        Load("Controller");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Dungeon("KillMonesters");
        Assert.True(Find("Main Camera").GetComponent<Slashes_MobileBloom>().enabled);
        PlayerPrefs.SetInt("Quality", 0);
        Engine.Frame();
        Assert.False(Find("Main Camera").GetComponent<Slashes_MobileBloom>().enabled);
    }

    /// <summary>
    /// After DeleteAll, 0.2 s of frames is enough for the seed gold to return and a new controller
    /// to be ready.
    /// </summary>
    [Fact]
    public void DeleteDataStartsOver()
    {
        Lobby<Menu>().Settings();
        Lobby<Menu>().ToDeleteData();
        Assert.True(Shown("DeleteData"));
        Lobby<Menu>().CloseDeleteData();
        Assert.False(Shown("DeleteData"));
        PlayerPrefs.SetInt("Gold", 1);
        Lobby<GameController>().DeleteAll();
        Engine.Run(0.2f);
        Assert.Equal(888888888, PlayerPrefs.GetInt("Gold"));
        Assert.True(Lobby<GameController>().IsReady);
    }

    /// <summary>
    /// With Kills at 50, 50Kills can be receipted and 250Kills is still Available. Two Receipt
    /// calls a frame apart pay 25000 only once and end as Completed. The link achievement moves to
    /// Receipt one frame after OpenLink.
    /// </summary>
    [Fact]
    public void AchievementsPayOnceAtTheirThreshold()
    {
        PlayerPrefs.SetInt("Kills", 50);
        Lobby<Menu>().achievements();
        Engine.Run(0.1f);
        Achievements kills = Find("50Kills").GetComponent<Achievements>();
        Assert.True(Shown("ReceiptButton"));
        Assert.Equal("Available", Find("250Kills").GetComponent<Achievements>().State);
        kills.Receipt();
        Engine.Frame();
        kills.Receipt();
        Assert.Equal(888888888 + 25000, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("Completed", kills.State);
        Achievements link = Find("0Link").GetComponent<Achievements>();
        link.OpenLink();
        Engine.Frame();
        Assert.Equal("Receipt", link.State);
    }

    /// <summary>
    /// KillLevel2's first child is expected active whether the KillMonesters panel is shown
    /// directly or chosen through SelectKillMonesters. With Crystal at 0 a fight only shows the
    /// error. With 1 it loads Dungeon, spends the crystal and starts the level with 0 of 2 kills.
    /// </summary>
    [Fact]
    public void LevelsLockAboveTheModesLevelAndFightSpendsACrystal()
    {
        PlayerPrefs.SetString("Mode", "SearchCrystals");
        PlayerPrefs.SetInt("CrystalLevel", 2);
        Load("Controller");
        Lobby<Menu>().Levels();
        Find("Levels").GetComponent<SelectMode>().KillMonesters.SetActive(true);
        Engine.Frame();
        Assert.True(Find("KillLevel2").transform.GetChild(0).gameObject.activeSelf);
        Lobby<Menu>().Levels();
        Find("Levels").GetComponent<SelectMode>().SelectKillMonesters();
        Engine.Frame();
        Assert.True(Find("KillLevel2").transform.GetChild(0).gameObject.activeSelf);
        Find("KillLevel2").GetComponent<GameLevelInfo>().FIGHT();
        PlayerPrefs.SetInt("Crystal", 0);
        Find("KillLevel1").GetComponent<GameLevelInfo>().FIGHT();
        Assert.Equal("Crystal is not enough", Find("Error").GetComponent<Text>().text);
        PlayerPrefs.SetInt("Crystal", 1);
        Find("KillLevel1").GetComponent<GameLevelInfo>().FIGHT();
        Engine.Run(0.2f);
        Assert.Equal("Dungeon", SceneManager.GetActiveScene().name);
        Assert.Equal(0, PlayerPrefs.GetInt("Crystal"));
        Assert.True(Shown("MonestersLevel1"));
        Assert.Equal("0/2", Find("Kills").GetComponent<Text>().text);
    }

    /// <summary>
    /// The logo sprite changes within 0.2 s, and the shadow text matches the Name text.
    /// </summary>
    [Fact]
    public void GifCyclesAndShadowCopiesItsText()
    {
        string first = Find("Logo").GetComponent<Image>().sprite.name;
        Engine.Run(0.2f);
        Assert.NotEqual(first, Find("Logo").GetComponent<Image>().sprite.name);
        Assert.Equal("M0", Find("NameShadow").GetComponent<Text>().text);
    }

    /// <summary>
    /// A touch above the stick's centre runs forward about 10 units in a second, so z lands within
    /// 9 to 11. A touch below walks back, and after a release a lower touch moves more than 2 units
    /// back in 0.5 s. Dragging the camera stick 100 points right turns the hero toward +x.
    /// </summary>
    [Fact]
    public void JoystickWalksRunsAndTurnsTheHero()
    {
        Dungeon("KillMonesters");
        GameObject hero = Find("Player");
        Drag(Ctrl.joystick, 200, 300);
        Engine.Run(1);
        Assert.Equal("Run Forward Sword", hero.GetComponent<Animator>().State);
        Assert.InRange(hero.transform.position.z, 9, 11);
        Drag(Ctrl.joystick, 200, 150);
        Engine.Run(0.5f);
        Assert.Equal("Walk Back Sword", hero.GetComponent<Animator>().State);
        Ctrl.joystick.OnPointerUp(new PointerEventData());
        Engine.Frame();
        float z = hero.transform.position.z;
        Drag(Ctrl.joystick, 200, 100);
        Engine.Run(0.5f);
        Assert.True(hero.transform.position.z < z - 2);
        Ctrl.joystick.OnPointerUp(new PointerEventData());
        Drag(Ctrl.cameraJoystick, 1600, 200);
        Ctrl.cameraJoystick.OnDrag(new PointerEventData { position = new Vector2(1700, 200) });
        Engine.Run(0.2f);
        Assert.True(hero.transform.forward.x > 0.5f);
    }

    /// <summary>
    /// A hero placed at z -29 is expected back at the origin after one frame; Jump then lifts y
    /// above 0 within 0.2 s.
    /// </summary>
    [Fact]
    public void ResAndJumpMoveTheHero()
    {
        Dungeon("KillMonesters");
        GameObject hero = Find("Player");
        hero.transform.position = new Vector3(0, 0, -29);
        Engine.Frame();
        Assert.Equal(Vector3.zero, hero.transform.position);
        hero.GetComponent<PlayerMove>().Jump();
        Engine.Run(0.2f);
        Assert.True(hero.transform.position.y > 0);
        Assert.Equal("Jump Sword", hero.GetComponent<Animator>().State);
    }

    /// <summary>
    /// The default sword carries no ScytheSkills. S1 pressed while S0 keeps the hero busy leaves
    /// the S0 state. By 3 s the skill has ended and bloom is off again.
    /// </summary>
    [Fact]
    public void SkillButtonStartsTheWeaponsSkillAndEndsIt()
    {
        Dungeon("KillMonesters");
        Assert.Null(Ctrl.GetComponent<ScytheSkills>());
        PlayerMove hero = Find("Player").GetComponent<PlayerMove>();
        Ctrl.S0();
        Engine.Frame();
        Assert.Equal("Sword S0", hero.anim.State);
        Assert.True(hero.Busy);
        Assert.True(Find("Main Camera").GetComponent<Slashes_MobileBloom>().enabled);
        Ctrl.S1();
        Engine.Frame();
        Assert.Equal("Sword S0", hero.anim.State);
        Engine.Run(3);
        Assert.False(hero.Busy);
        Assert.False(Find("Main Camera").GetComponent<Slashes_MobileBloom>().enabled);
    }

    /// <summary>
    /// Five seconds gives time for a monster to be locked. With its HP at 1, S2 kills it within 0.6
    /// s and counts one kill in the controller and in prefs. 2.5 s later the body is destroyed and
    /// another monster is locked.
    /// </summary>
    [Fact]
    public void ScytheS2KillsALockedMonsterAndTheKillCounts()
    {
        Dungeon("KillMonesters", "Dark Scythe");
        Engine.Run(5);
        Assert.NotNull(Ctrl.enemy);
        Enemy target = Ctrl.enemy;
        target.HP = 1;
        Ctrl.S2();
        Engine.Run(0.6f);
        Assert.True(target.IsDead);
        Assert.Equal(1, Ctrl.Kills);
        Assert.Equal(1, PlayerPrefs.GetInt("Kills"));
        Engine.Run(2.5f);
        Assert.True(target == null);
        Assert.True(Ctrl.enemy != null && Ctrl.enemy != target);
    }

    /// <summary>
    /// After 10 s the hero's hp is expected between 0 and 900 and the back-hit sound has played. A
    /// direct Hit makes the first monster busy in its Hit state.
    /// </summary>
    [Fact]
    public void MonstersChaseAndHitTheHero()
    {
        Dungeon("KillMonesters");
        Engine.Run(10);
        Assert.InRange(Ctrl.hp, 0, 900);
        Assert.True(Find("BackHit").GetComponent<AudioSource>().Plays > 0);
        Enemy monster = Monsters[0];
        monster.Hit();
        Engine.Frame();
        Assert.True(monster.Busy);
        Assert.Equal("Hit", monster.GetComponent<Animator>().State);
    }

    /// <summary>
    /// Zeroing every monster's HP is expected to win within 0.2 s, raise Level to 2 and pay more
    /// than 10000 gold.
    /// </summary>
    [Fact]
    public void WinAtTheTargetUnlocksTheNextLevel()
    {
        Dungeon("KillMonesters");
        foreach (Enemy monster in Monsters) monster.HP = 0;
        Engine.Run(0.2f);
        Assert.True(Shown("WinUI"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.True(PlayerPrefs.GetInt("Gold") > 888888888 + 10000);
    }

    /// <summary>
    /// With hp at 150 the monsters kill the hero within 16 s. The state is Lose and Level stays 1.
    /// </summary>
    [Fact]
    public void HeroKilledByMonstersLoses()
    {
        Dungeon("KillMonesters");
        Ctrl.hp = 150;
        Engine.Run(16);
        Assert.True(Find("Player").GetComponent<PlayerMove>().IsDead);
        Assert.Equal("Dead", Find("Player").GetComponent<Animator>().State);
        Assert.True(Shown("LoseUI"));
        Assert.Equal("Lose", Ctrl.GetComponent<GameOver>().State);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
    }

    /// <summary>
    /// No monsters exist at the start of this mode. Standing on Crystal0 starts a capture at once.
    /// By 1.1 s the crystal is gone and one monster has spawned under SearchCrystalsLevel1. With
    /// TimerMin at 0 and hp too high to die, the timer runs out within 61 s. The state is Loss, not
    /// the Lose of a death.
    /// </summary>
    [Fact]
    public void CrystalCaptureReleasesAMonsterAndTheTimerLoses()
    {
        Dungeon("SearchCrystals");
        Assert.Empty(Monsters);
        GameObject hero = Find("Player");
        hero.transform.position = Find("Crystal0").transform.position;
        Engine.Frame();
        Assert.True(hero.GetComponent<PlayerMove>().Busy);
        Assert.Equal("Capture", hero.GetComponent<Animator>().State);
        Engine.Run(1.1f);
        Assert.False(Shown("Crystal0"));
        Assert.Single(Monsters);
        Assert.Equal("SearchCrystalsLevel1", Monsters[0].transform.parent.name);
        Find("SceneController").GetComponent<SceneController>().TimerMin = 0;
        Ctrl.hp = 100000;
        Engine.Run(61);
        Assert.Equal("0:0", Find("Timer").GetComponent<Text>().text);
        Assert.True(Shown("LoseUI"));
        Assert.Equal("Loss", Ctrl.GetComponent<GameOver>().State);
    }

    /// <summary>
    /// The first Continue leaves the ad not loaded and stays in Dungeon. After a restart, the new
    /// GameOver's ad is not done, and two Continue calls bring the lobby back within a frame.
    /// </summary>
    [Fact]
    public void ContinueShowsTheAdThenGoesToTheLobby()
    {
        Dungeon("KillMonesters");
        GameOver over = Ctrl.GetComponent<GameOver>();
        over.Continue();
        Engine.Frame();
        Assert.False(over.interstitialAds.interstitial.IsLoaded());
        Assert.Equal("Dungeon", SceneManager.GetActiveScene().name);
        over.RestartLevel();
        Engine.Run(0.2f);
        over = Ctrl.GetComponent<GameOver>();
        Assert.False(over.AdIsDone);
        over.Continue();
        over.Continue();
        Engine.Frame();
        Assert.Equal("Controller", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PausePanelOpensClosesAndRestarts()
    {
        Dungeon("KillMonesters");
        RestartGame pause = Find("Pause").GetComponent<RestartGame>();
        pause.Open();
        Assert.True(Shown("PausePanel"));
        pause.Close();
        Assert.False(Shown("PausePanel"));
        pause.Restart();
        Engine.Frame();
        Assert.Equal("Controller", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WomenGetTheirOwnHitAndDeathSounds()
    {
        PlayerPrefs.SetString("Character", "W0");
        Dungeon("KillMonesters");
        Assert.Equal("WHit", Find("Hit").GetComponent<AudioSource>().clip.name);
        Assert.Equal("WDead", Find("Dead").GetComponent<AudioSource>().clip.name);
    }

    /// <summary>
    /// The stick's radius is 100 points: 50 points right gives Horizontal 0.5, and 400 points up is
    /// clamped to 1 with the handle at 100. In 1 s both demo players move about 8 units. Horizontal
    /// mode zeroes Vertical, and release resets input and hides the background.
    /// </summary>
    [Fact]
    public void JoysticksScaleClampAndResetTheirInput()
    {
        FloatingJoystick stick = Find("DemoJoystick").GetComponent<FloatingJoystick>();
        Drag(stick, 500, 500);
        Assert.True(stick.background.gameObject.activeSelf);
        stick.OnDrag(new PointerEventData { position = new Vector2(550, 500) });
        Assert.Equal(0.5f, stick.Horizontal, 3);
        stick.OnDrag(new PointerEventData { position = new Vector2(500, 900) });
        Assert.Equal(1f, stick.Vertical, 3);
        Assert.Equal(100f, stick.handle.anchoredPosition.y, 3);
        Engine.Run(1);
        Assert.InRange(Find("Player3D").transform.position.z, 7, 9);
        Assert.InRange(Find("Player2D").transform.position.y, 7, 9);
        stick.joystickMode = JoystickMode.Horizontal;
        stick.OnDrag(new PointerEventData { position = new Vector2(550, 550) });
        Assert.Equal(0f, stick.Vertical);
        stick.OnPointerUp(new PointerEventData());
        Assert.Equal(0f, stick.Horizontal);
        Assert.False(stick.background.gameObject.activeSelf);
    }
}
