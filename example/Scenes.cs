// The engine's part of the start: builds the game's two scenes in code, as the editor's scene files
// would. Art and sounds are blank placeholders that carry a name only.
using System.Linq;
using UnityEngine;

public static class Scenes
{
    public static void Install()
    {
        // Engine.Load calls this with the level being loaded: 0 builds the main menu, and every
        // other index builds the game.
        Engine.BuildScene = level => { if (level == 0) MainMenu(); else Game(); };
    }

    /// <summary>
    /// The GameObject constructor adds each object to the scene's list, so everything made here
    /// belongs to the scene being built. Objects lie on the y = 0 plane, and a hidden object's
    /// scripts do not start until it is shown.
    /// </summary>
    static GameObject Make(string name, float x = 0, float z = 0, bool shown = true, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, 0, z);
        go.SetActive(shown);
        return go;
    }

    /// <summary>
    /// Returns the added component, not the object; use its gameObject to reach the object.
    /// </summary>
    static T Make<T>(string name) where T : Component, new()
    {
        return Make(name).AddComponent<T>();
    }

    /// <summary>Objects name1..nameN along x at depth z.</summary>
    static GameObject[] Row(string name, int count, float x, float z, bool shown = true, string tag = "Untagged")
    {
        // Names count from 1, and x steps by 5 starting at x + 5. For example, Row("Spot", 4, 0,
        // 0) gives Spot1 to Spot4 at x 5, 10, 15 and 20.
        return Enumerable.Range(1, count).Select(i => Make(name + i, x + 5 * i, z, shown, tag)).ToArray();
    }

    static AudioClip Clip(string name)
    {
        // A clip holds only its name, which AudioSource prints when it plays.
        return new AudioClip { name = name };
    }

    static void MainMenu()
    {
        MainMenuController menu = Make<MainMenuController>("MainMenu");
        menu.playButton = Make("Play");
        menu.moreGamesButton = Make("MoreGames");
        menu.progressBar = Make<UISlider>("ProgressBar");
        Sound("MenuMusic");
    }

    /// <summary>
    /// Both scenes use this. The AudioSource sits on the PlaySound object because a script's audio
    /// property looks on its own object. The On buttons start shown and the Off buttons start
    /// hidden.
    /// </summary>
    static void Sound(string music)
    {
        PlaySound sound = Make<PlaySound>("Sound");
        sound.gameObject.AddComponent<AudioSource>().clip = Clip(music);
        sound.soundOnButton = Make("SoundOn");
        sound.soundOffButton = Make("SoundOff", shown: false);
        sound.BGMusicOn = Make("MusicOn");
        sound.BGMusicOff = Make("MusicOff", shown: false);
    }

    static GameObject Blink(string name)
    {
        // Each BlinkX script is paired with a sprite HitX that starts shown, and BlinkSprite's
        // even number of toggles leaves it shown.
        BlinkSprite blink = Make<BlinkSprite>("Blink" + name);
        blink.sprite = Make("Hit" + name);
        return blink.gameObject;
    }

    static void Game()
    {
        GamePlayController game = Make<GamePlayController>("Game");
        // The tag lets scripts find this object with FindGameObjectWithTag, which matches only
        // shown objects.
        game.gameObject.tag = "GamePlayController";
        game.gameObject.AddComponent<AudioSource>();
        game.gateClosingSound = Clip("GateClosing");
        game.GamePanel = Make("GamePanel");
        game.pausePanel = Make("PausePanel");
        // Of the three panels, only the game-over panel starts hidden.
        game.gameOverPanel = Make("GameOverPanel", shown: false);
        game.pauseButton = Make("Pause");
        game.resumeButton = Make("Resume");
        game.replayButton = Make("Replay");
        game.mainMenuButton = Make("MainMenuButton");
        game.changeWeaponButton = Make("ChangeWeapon");
        game.shootButton = Make("Shoot");
        game.zoomButton = Make("Zoom");
        game.player1Button = Make("Player1");
        game.player2Button = Make("Player2");
        game.player3Button = Make("Player3");
        game.player4Button = Make("Player4");
        game.mainMenuFromLosePanel = Make("MainMenuFromLose");
        game.retryLevelButton = Make("Retry");
        game.mainMenuFromLevelUp = Make("MainMenuFromLevelUp");
        game.nextLevelButton = Make("NextLevel");
        game.ImageCaptureButton = Make("Capture");
        game.player1DamageBar = Make<UISlider>("Health1");
        game.player2DamageBar = Make<UISlider>("Health2");
        game.player3DamageBar = Make<UISlider>("Health3");
        game.player4DamageBar = Make<UISlider>("Health4");
        game.TargetObjectDamageBar = Make<UISlider>("TargetHealth");
        game.blinkObject = new[] { "1", "2", "3", "4", "Target" }.Select(Blink).ToArray();
        game.blinkPlayer = Blink("Player");
        // The four selection sprites start hidden and share their places, x 5 to 20, with Spot1 to
        // Spot4.
        game.selectedPlayerSprites = Row("Selected", 4, 0, 0, false);
        game.playerPositions = Row("Spot", 4, 0, 0);
        game.playerControlObject = Make("PlayerCamera");
        // The WeaponManager uses this same camera, so zooming changes its field of view, which
        // Program prints as the object's view.
        Camera camera = game.playerControlObject.AddComponent<Camera>();

        WeaponManager weapons = Make<WeaponManager>("Weapons");
        weapons.gameObject.tag = "WeaponManager";
        weapons.gameObject.AddComponent<AudioSource>();
        // All three weapons start shown; WeaponManager's Start leaves only Weapon1 shown.
        weapons.weapons = Row("Weapon", 3, 0, 0);
        weapons.playerCamera = camera;
        weapons.muzzleFlash = Make("MuzzleFlash", shown: false);
        weapons.fireClip = Clip("Shot");

        WaveController waves = Make<WaveController>("Waves");
        // Every wave is tagged Wave1 and starts hidden. The ten soldiers line up at z 50 from x 5
        // to 50, and the kill command can reach only those that have been shown.
        waves.wave1 = Row("Soldier1-", 2, 0, 50, false, "Wave1");
        waves.wave2 = Row("Soldier2-", 2, 10, 50, false, "Wave1");
        waves.wave3 = Row("Soldier3-", 2, 20, 50, false, "Wave1");
        waves.wave4 = Row("Soldier4-", 2, 30, 50, false, "Wave1");
        waves.wave5 = Row("Soldier5-", 2, 40, 50, false, "Wave1");
        waves.Players = Row("Defender", 4, 0, 0);
        // LookAt1 to LookAt4 stand at z 40, x 15 to 30, ahead of Defender1 to Defender4 at z 0.
        waves.PlayerLooksAt = Row("LookAt", 4, 10, 40);
        waves.totalSoildersLabel = Make<UILabel>("TotalLabel");
        waves.killedSoilderLabel = Make<UILabel>("KilledLabel");
        waves.waveMsgLabel = Make<UILabel>("WaveMsg");
        waves.generatedWaveMsg = Make<UILabel>("GeneratedWaveMsg");
        waves.levelUpPanel = Make("LevelUpPanel", shown: false);
        waves.missionCompletedPanel = Make("MissionCompletedPanel", shown: false);
        waves.number1 = Make("Number1", shown: false);
        waves.number2 = Make("Number2", shown: false);
        waves.number3 = Make("Number3", shown: false);
        // The play panel is the same object as the game panel, and a single OurAds object is given
        // to both scripts.
        waves.PlayPanel = game.GamePanel;
        waves.OurAds = game.ourAds = Make<OurAdController>("OurAds").gameObject;
        Sound("GameMusic");

        HelpingSoilderController helper = Make<HelpingSoilderController>("Helper");
        // The helper's animation and audio properties look for these components on its own object.
        helper.gameObject.AddComponent<Animation>();
        helper.gameObject.AddComponent<AudioSource>();
        helper.fireClip = Clip("HelperShot");
        helper.lightOfGun = Make("HelperFlash", shown: false);

        // The rocket is taken out of the scene at once, so it neither runs nor prints. Each
        // Instantiate copies its Rigidbody and LaunherStart into a clone, which starts on the next
        // frame.
        GameObject rocket = Engine.Prefab(Make("Rocket"));
        rocket.AddComponent<Rigidbody>();
        rocket.AddComponent<LaunherStart>();
        LaunchRocket launcher = Make<LaunchRocket>("Launcher");
        // The launcher stands at the origin and faces +x, toward (10, 0, 0); LaunchPoint lies 5
        // along z.
        launcher.transform.LookAt(new Vector3(10, 0, 0));
        launcher.Rocket = rocket;
        launcher.Position = Make("LaunchPoint", 0, 5);

        Make<RecieveHealth>("HealthPickup");
        PlayGateSound gate = Make<PlayGateSound>("Gate");
        gate.gameObject.AddComponent<AudioSource>();
        gate.gateOpenSound = Clip("GateOpen");
        gate.timeToDisable = 2;
        Make<scaleGUI>("UIRoot");

        InvDatabase items = Make<InvDatabase>("ItemDatabase");
        // Item 1 may take levels 1 to 10 and item 2 only level 5. No database holds id 99, so
        // InvDatabase.FindByID(99) gives null.
        items.items.Add(new InvBaseItem { id = 1, name = "Rifle", minItemLevel = 1, maxItemLevel = 10 });
        items.items.Add(new InvBaseItem { id = 2, name = "Helmet", minItemLevel = 5, maxItemLevel = 5 });
        Make<EquipItems>("Equipment").itemIDs = new[] { 1, 2, 99 };
    }
}
