/*
 * Checks wave progression and the level and stage advance, driving kills with the kill command and
 * reading labels, panels and the saved LevelNo and StageNo.
 */
using UnityEngine;
using Xunit;

public class WaveTests : GameTest
{
    [Fact]
    public void TheNextWaveComesOnlyOnceEverySoldierCreatedIsKilledThenTheLevelIsUp()
    {
        StartGame();
        Assert.Equal("/2", Label("TotalLabel"));
        Assert.Equal("0", Label("KilledLabel"));
        // Wave 1 has two soldiers. Wave 2 appears only after both die, and TotalLabel then counts
        // 4, the soldiers created so far.
        Do("kill 1");
        Assert.False(Shown("Soldier2-1"));
        Assert.Equal("1", Label("KilledLabel"));
        Do("kill 1");
        Assert.True(Shown("Soldier2-1") && Shown("Soldier2-2"));
        Assert.Equal("/4", Label("TotalLabel"));

        // Clearing wave 2 ends level 1: time stops and LevelNo 2 is saved.
        Do("kill 2");
        Assert.True(Shown("LevelUpPanel") && !Shown("GamePanel"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelNo"));

        Do("click NextLevel");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("LevelUpPanel"));
        Do("kill 2", "kill 2");
        Assert.True(Shown("Soldier3-1"));
    }

    [Fact]
    public void MainMenuFromTheLevelUpPanelReadsTheSavedLevel()
    {
        StartGame();
        Do("kill 2", "kill 2");
        // The static is set back to 1, so the check shows the menu rereads the saved 2.
        Constants.LevelNo = 1;
        Do("click MainMenuFromLevelUp");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(2, Constants.LevelNo);
    }

    [Theory]
    [InlineData(1, 2, "Number1")]
    [InlineData(3, 1, "Number3")]
    public void AfterLevelFiveTheStageAdvancesAndStageThreeWrapsToOne(int stage, int nextStage, string number)
    {
        PlayerPrefs.SetInt("LevelNo", 5);
        PlayerPrefs.SetInt("StageNo", stage);
        StartGame();
        // At level 5, four rounds of two kills do not end the level but a fifth does. That resets
        // LevelNo to 1 and advances the stage, with stage 3 wrapping to 1. The Number panel shown
        // matches the finished stage.
        Do("kill 2", "kill 2", "kill 2", "kill 2");
        Assert.False(Shown("MissionCompletedPanel"));
        Do("kill 2");
        Assert.True(Shown("MissionCompletedPanel") && Shown(number) && !Shown("GamePanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelNo"));
        Assert.Equal(nextStage, PlayerPrefs.GetInt("StageNo"));
        Assert.Equal(nextStage, Constants.StageNo);
    }
}
