/*
 * Drives the game scene through text commands and checks defenders, weapons, zoom, shooting,
 * pausing, damage, game over, health pickups and screenshots. Each test calls StartGame to go from
 * the menu into the game. It then issues commands with Do and reads the result through Shown,
 * Slider and Printed, and through engine statics such as Time.timeScale and
 * Application.loadedLevel. Printed counts exact log lines, so each expected count includes every
 * matching sound or ad line written since the engine reset.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GamePlayTests : GameTest
{
    /// <summary>
    /// Gives the named object's world position. Find returns null for a missing name, so a wrong
    /// name fails here with an exception rather than an assertion.
    /// </summary>
    static Vector3 At(string name) { return Find(name).transform.position; }

    [Fact]
    public void EachDefenderGetsItsOwnWeaponBackAndASwitchTurnsZoomOff()
    {
        StartGame();
        Camera camera = Find("PlayerCamera").GetComponent<Camera>();
        // Two ChangeWeapon clicks take Player2 to Weapon3, and a third click below wraps it to
        // Weapon1. Zoom halves the field of view from 60 to 30.
        Do("click Player2", "click ChangeWeapon", "click ChangeWeapon", "click Zoom");
        Assert.True(Shown("Weapon3"));
        Assert.Equal(30, camera.fieldOfView);

        // Switching to Player1 drops the zoom back to 60, shows that defender's Weapon1, moves the
        // camera to Spot1 and moves the selection marker.
        Do("click Player1");
        Assert.Equal(60, camera.fieldOfView);
        Assert.True(Shown("Weapon1") && !Shown("Weapon3"));
        Assert.Equal(At("Spot1"), At("PlayerCamera"));
        Assert.True(Shown("Selected1") && !Shown("Selected2"));

        // Player2 gets Weapon3 back, so each defender keeps its own weapon across switches.
        Do("click Player2");
        Assert.True(Shown("Weapon3") && !Shown("Weapon1"));
        Assert.Equal(At("Spot2"), At("PlayerCamera"));

        Do("click ChangeWeapon");
        Assert.True(Shown("Weapon1"));
        // Zoom toggles, so two clicks turn it on and then off, ending at 60.
        Do("click Zoom", "click Zoom");
        Assert.Equal(60, camera.fieldOfView);
    }

    [Fact]
    public void ShootFiresWhileHeldAndSoundsOnlyWithSoundOn()
    {
        const string shot = "Weapons: sound Shot";
        StartGame();
        // Holding Shoot for 0.3 seconds writes two shot sound lines.
        Do("press Shoot");
        Assert.True(Shown("MuzzleFlash"));
        Do("wait 0.3");
        Assert.Equal(2, Printed(shot));
        // After release, no further shot sounds and the flash goes out within 0.4 seconds.
        Do("release Shoot", "wait 0.4");
        Assert.False(Shown("MuzzleFlash"));
        Assert.Equal(2, Printed(shot));

        // SoundOn is the button shown while sound is on, and clicking it mutes. Shooting then
        // still flashes but adds no sound line.
        Do("click SoundOn", "press Shoot");
        Assert.True(Shown("MuzzleFlash"));
        Assert.Equal(2, Printed(shot));
    }

    [Fact]
    public void PauseResumeReplayAndMainMenu()
    {
        StartGame();
        // A timeScale of 0 freezes the one-second damage blink, so Hit2 stays hidden through the
        // two paused seconds. Pausing also logs one interstitial.
        Do("send Game Player2Damaged 30", "click Pause", "wait 2");
        Assert.True(Shown("PausePanel") && !Shown("GamePanel"));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Shown("Hit2"));
        Assert.Equal(1, Printed("ad: show Heyzap interstitial"));

        Do("click Resume");
        Assert.True(Shown("GamePanel") && !Shown("PausePanel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, Printed("Game: sound GateClosing"));

        // Replay brings Player1's slider back to full after the 50 damage.
        Do("send Game Player1Damaged 50", "click Replay");
        Assert.Equal(1f, Slider("Health1"));
        Do("click MainMenuButton");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void DamageLowersHealthAndBlinksTheDefendersSprite()
    {
        StartGame();
        // The slider shows remaining health out of 100: 30 damage leaves 70, which reads as 0.7.
        Do("send Game Player2Damaged 30");
        Assert.Equal(0.7f, Slider("Health2"), 3);
        Assert.False(Shown("Hit2"));
        // The defender's Hit sprite appears only once a second has passed. Damage to the target
        // does not show HitTarget at once.
        Do("wait 1");
        Assert.True(Shown("Hit2"));
        Do("send Game TargetObject 10");
        Assert.Equal(0.9f, Slider("TargetHealth"), 3);
        Assert.False(Shown("HitTarget"));
    }

    [Fact]
    public void TheSelectedDefenderBlinksThePlayerSpriteOnceUnder75BeforeTheHit()
    {
        StartGame();
        // Player1 is selected at start. 30 damage takes it to 70, under 75, so HitPlayer shows
        // first; the next hit a second later shows Hit1 and hides HitPlayer.
        Do("send Game Player1Damaged 30");
        Assert.True(!Shown("Hit1") && Shown("HitPlayer"));
        Do("wait 1", "send Game Player1Damaged 10");
        Assert.True(Shown("Hit1") && !Shown("HitPlayer"));
    }

    [Fact]
    public void GameOverShowsOnceAndItsRetryAndMainMenuWork()
    {
        StartGame();
        // 100 damage empties Player3, which shows game over and halves time rather than stopping
        // it.
        Do("send Game Player3Damaged 100");
        Assert.True(Shown("GameOverPanel") && !Shown("GamePanel"));
        Assert.Equal(0.5f, Time.timeScale);
        Do("click Resume", "wait 0.1");
        Assert.Equal(2, Printed("Game: sound GateClosing"));
        Assert.Equal(1, Printed("ad: show AdMob interstitial"));

        // Retry reloads scene 1, so the panel is gone and Player3 is back at full health.
        Do("click Retry");
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(!Shown("GameOverPanel") && Slider("Health3") == 1f);
        Do("send Game TargetObject 100", "click MainMenuFromLose");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void HealthPickupRefillsUpTo100AndIsRemoved()
    {
        StartGame();
        // 90 damage leaves Player1 at 10 and the pickup adds 20, giving 0.3. Player4 at 95 stops
        // at 100 rather than 115. The pickup object is then destroyed.
        Do("send Game Player1Damaged 90", "send Game Player4Damaged 5", "send HealthPickup AddHealth");
        Assert.Equal(0.3f, Slider("Health1"), 3);
        Assert.Equal(1f, Slider("Health4"));
        Assert.Null(Find("HealthPickup"));
    }

    [Fact]
    public void CaptureWritesNumberedScreenshotsAt4x()
    {
        // Screenshots are written to the current directory, so a fresh temporary folder makes
        // these two files the only ones.
        string folder = Directory.CreateTempSubdirectory().FullName;
        Directory.SetCurrentDirectory(folder);
        StartGame();
        Do("click Capture", "click Capture");
        string[] files = Directory.GetFiles(folder);
        System.Array.Sort(files);
        Assert.Equal(2, files.Length);
        // Substring(5) strips the Image prefix and leaves the number. The second capture must use
        // the next number, and only the first is checked for its 4x log line.
        int first = int.Parse(Path.GetFileName(files[0]).Substring(5));
        Assert.Equal(Path.Combine(folder, "Image" + (first + 1)), files[1]);
        Assert.Equal(1, Printed("screenshot Image" + first + " at 4x"));
    }
}
