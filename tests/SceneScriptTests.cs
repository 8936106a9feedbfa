/*
 * Checks scene scripts once the game is running: the helper soldier firing and idling, the rocket
 * launch, the gate that opens during a pause, the UI root's aspect scaling and the starting
 * equipment. Each test starts the game and reads components or log lines directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneScriptTests : GameTest
{
    [Fact]
    public void HelperFiresLoopingAtAWave1SoldierIdlesWithoutOneAndSearchesAgain()
    {
        StartGame();
        Animation animation = Find("Helper").GetComponent<Animation>();
        Assert.True(animation.IsPlaying("MR_Fire_squat"));
        Assert.Equal(WrapMode.Loop, animation["MR_Fire_squat"].wrapMode);
        Assert.Equal(1, Printed("Helper: sound HelperShot"));
        Assert.Equal(1, Printed("Helper: animation MR_Fire_squat"));

        // Killing two soldiers leaves the helper without a target, so it idles. 0.04 seconds later
        // it searches again, faces a Wave1-tagged soldier and fires, adding one more animation
        // line.
        Do("kill 2");
        Assert.True(animation.IsPlaying("MR_IDLE"));
        Do("wait 0.04");
        Assert.True(animation.IsPlaying("MR_Fire_squat"));
        Assert.Equal(2, Printed("Helper: animation MR_Fire_squat"));
        // Facing is compared with a soldier's normalized position as printed text.
        string facing = Find("Helper").transform.forward.ToString();
        Assert.Contains(GameObject.FindGameObjectsWithTag("Wave1"), soldier => soldier.transform.position.normalized.ToString() == facing);

        Do("kill 2");
        Assert.True(animation.IsPlaying("MR_IDLE"));
    }

    [Fact]
    public void RocketStartsAtItsPositionWithTheLaunchersTurnAndALocalPush()
    {
        StartGame();
        // The rocket takes the LaunchPoint position and the launcher's forward direction. It gets
        // a push of 1400 by 1200 that the test expects unchanged by the launcher's turn.
        Do("send Launcher LaunchRocketNow", "wait 0.02");
        GameObject rocket = Find("Rocket(Clone)");
        Assert.Equal(Find("LaunchPoint").transform.position, rocket.transform.position);
        Assert.Equal(Find("Launcher").transform.forward, rocket.transform.forward);
        Assert.Equal(new Vector3(1400, 1200, 0).ToString(), rocket.GetComponent<Rigidbody>().force.ToString());
    }

    [Fact]
    public void GateSoundPlaysOnceEachTimeEnabledAndTheGateHidesAfterRealSeconds()
    {
        StartGame();
        // While paused, time is stopped, so the gate counts real seconds: still shown at 1.8 and
        // hidden by 2.0, with one opening sound.
        Do("click Pause", "wait 1.8");
        Assert.True(Shown("Gate"));
        Do("wait 0.2");
        Assert.False(Shown("Gate"));
        Assert.Equal(1, Printed("Gate: sound GateOpen"));

        // Re-enabling the gate plays the sound again, one line per enable.
        Find("Gate").SetActive(true);
        Do("wait 0.1");
        Assert.Equal(2, Printed("Gate: sound GateOpen"));
    }

    [Fact]
    public void ScreenScaleStretchesXByTheAspectInFullScreen()
    {
        StartGame();
        // A 1280 by 720 screen gives an x scale of about 1.7778.
        Assert.Equal(1280f / 720f, Find("UIRoot").transform.localScale.x, 4);
        Assert.True(Screen.fullScreen);
    }

    [Fact]
    public void EquipItemsEquipsKnownItemsWarnsOfAnUnknownIdAndRemovesItself()
    {
        StartGame();
        GameObject equipment = Find("Equipment");
        // The Rifle's level is random from 1 to 10 and the Helmet's is 5. Item 99 only logs a
        // warning, and EquipItems removes itself after running.
        InvGameItem[] items = equipment.GetComponent<InvEquipment>().equippedItems.ToArray();
        Assert.Equal(new[] { "Rifle", "Helmet" }, items.Select(item => item.baseItem.name));
        Assert.InRange(items[0].itemLevel, 1, 10);
        Assert.Equal(5, items[1].itemLevel);
        Assert.Equal(1, Printed("warning: Can't resolve the item ID of 99"));
        Assert.Null(equipment.GetComponent<EquipItems>());
    }
}
