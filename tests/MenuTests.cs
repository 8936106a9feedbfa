/*
 * Checks the main menu: reading the saved stage and level into Constants, the loading bar into the
 * game scene, the store link, quitting with Escape and the sound and music toggles kept in
 * PlayerPrefs. Each test starts on a reset engine, so PlayerPrefs set before Program.Start act as
 * saved data.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuReadsTheSavedStageAndLevelAndPlayLoadsTheGame()
    {
        PlayerPrefs.SetInt("LevelNo", 3);
        PlayerPrefs.SetInt("StageNo", 2);
        Program.Start();
        Assert.Equal(3, Constants.LevelNo);
        Assert.Equal(2, Constants.StageNo);
        Assert.False(Shown("ProgressBar"));
        Assert.Equal(1, Printed("ad: show banner"));

        // The bar starts at a third and is full within 0.04 seconds. The game scene, level 1,
        // loads 0.02 seconds later.
        Do("click Play");
        Assert.True(Shown("ProgressBar"));
        Assert.Equal(1 / 3f, Slider("ProgressBar"), 3);
        Do("wait 0.04");
        Assert.Equal(1f, Slider("ProgressBar"), 3);
        Do("wait 0.02");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void NothingSavedMeansStageAndLevelOne()
    {
        // Both statics start at 4, so the test proves Start overwrites them with 1 when nothing is
        // saved.
        Constants.LevelNo = Constants.StageNo = 4;
        Program.Start();
        Assert.Equal(1, Constants.LevelNo);
        Assert.Equal(1, Constants.StageNo);
    }

    [Fact]
    public void MoreGamesOpensTheStoreUntilLoadingStartsAndEscapeQuits()
    {
        const string store = "open https://play.google.com/store/apps/dev?id=DEVELOPER_ID&hl=en";
        Program.Start();
        // Only the first MoreGames click opens the store; once Play has started loading, the
        // second click is ignored.
        Do("click MoreGames", "click Play", "click MoreGames");
        Assert.Equal(1, Printed(store));
        Assert.False(Engine.QuitRequested);
        Do("key Escape");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void FirstRunTurnsSoundAndMusicOnAndEachPairTogglesAndPersists()
    {
        Program.Start();
        AudioSource music = Find("Sound").GetComponent<AudioSource>();
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(Shown("SoundOn") && !Shown("SoundOff"));
        Assert.True(music.isPlaying);

        // SoundOn and MusicOn are the buttons shown while each is on. Clicking them writes 0 and
        // swaps which button of each pair is visible.
        Do("click SoundOn", "click MusicOn");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(0, PlayerPrefs.GetInt("BGSound"));
        Assert.True(Shown("SoundOff") && !Shown("SoundOn") && Shown("MusicOff") && !Shown("MusicOn"));
        Assert.False(music.isPlaying);

        Do("click SoundOff", "click MusicOff");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(Shown("SoundOn") && Shown("MusicOn") && music.isPlaying);
    }

    [Fact]
    public void ASavedSoundOffIsKeptAndMusicDoesNotStartInTheGame()
    {
        // With SoundSet saved, the first-run default of sound on is not applied. Music stays
        // silent in the game scene even with BGSound at 1.
        PlayerPrefs.SetInt("SoundSet", 1);
        PlayerPrefs.SetInt("BGSound", 1);
        StartGame();
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.True(Shown("SoundOff") && !Shown("SoundOn"));
        Assert.False(Find("Sound").GetComponent<AudioSource>().isPlaying);
    }
}
