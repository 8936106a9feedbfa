using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share static state (the engine, PlayerPrefs, statics), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine and drives the game by the example's commands.</summary>
public abstract class GameTest
{
    protected GameTest() { Engine.Reset(); }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    /// <summary>From the main menu into the game scene.</summary>
    protected static void StartGame()
    {
        Program.Start();
        Do("click Play", "wait 0.1");
    }

    protected static GameObject Find(string name) { return Engine.Find(name); }
    protected static bool Shown(string name) { return Find(name).activeSelf; }
    protected static float Slider(string name) { return Find(name).GetComponent<UISlider>().sliderValue; }
    protected static string Label(string name) { return Find(name).GetComponent<UILabel>().text; }
    protected static int Printed(string line) { return Engine.Printed.Count(l => l == line); }
}
