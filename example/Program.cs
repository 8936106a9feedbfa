// The start: does the engine's part for the game's scripts. It builds the two scenes (Scenes.cs),
// starts at scene 0 and turns typed commands, one a line, into clicks, key presses, the messages the
// rest of a scene would send, and frames; after each frame it prints what changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// The last snapshot taken by State: one row per object and watched property, where the empty
    /// property holds shown or hidden, plus one row with a null object for the time scale. Frame
    /// prints the rows that differ from it.
    /// </summary>
    static Dictionary<(GameObject, string), string> shown = new Dictionary<(GameObject, string), string>();

    static void Main()
    {
        Start();
        string line;
        // The loop stops at the end of input, or once Application.Quit has set
        // Engine.QuitRequested. A failing command prints its error and the loop goes on.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // Scripts are called through reflection, which wraps what they throw in a
                // TargetInvocationException, so the innermost exception carries the script's own
                // message.
                Console.WriteLine("error: " + e.GetBaseException().Message);
            }
        }
    }

    /// <summary>Loads scene 0, the main menu, and runs its first frame.</summary>
    public static void Start()
    {
        Scenes.Install();
        // This runs inside the frame that loads a scene, before its scripts start. Taking the
        // snapshot here keeps the old scene's objects from being reported as removed and the new
        // ones as created, so only what Start and Update change is printed.
        Engine.SceneBuilt = () =>
        {
            Console.WriteLine("level " + Application.loadedLevel + " (" + Application.loadedLevelName + ") loaded");
            shown = State();
        };
        // LoadLevel only marks the level as pending; the Frame call below builds the scene and
        // starts its scripts.
        Application.LoadLevel(0);
        Frame();
    }

    /// <summary>Runs one typed command, then a frame.</summary>
    public static void Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        GameObject target = words.Length > 1 ? Engine.Find(words[1]) : null;
        // Only these four commands need an object. A hidden one is still sent the message, but
        // SendMessage reaches no script on it and prints an error line, as it does for a shown
        // object with no receiver.
        if (words[0] is "click" or "press" or "release" or "send")
        {
            if (target == null)
            {
                Console.WriteLine("no object " + words.ElementAtOrDefault(1));
                return;
            }
            if (!target.activeSelf)
                Console.WriteLine(target.name + " is hidden");
        }
        switch (words[0])
        {
            case "click": target.SendMessage("OnClick"); break;
            case "press": target.SendMessage("OnPress", true); break;
            case "release": target.SendMessage("OnPress", false); break;
            // The optional value is parsed as a float and converted to the receiving method's
            // parameter type, so a method with an int parameter receives 2 from the value 2.
            case "send": target.SendMessage(words[2], words.Length > 3 ? float.Parse(words[3], CultureInfo.InvariantCulture) : null); break;
            // The key is held for this command's frame only, because the end of Run clears it. Any
            // name other than Escape throws and is printed as an error.
            case "key": Engine.Keys.Add(Enum.Parse<KeyCode>(words[1])); break;
            case "kill":
                // This takes at most n shown soldiers tagged Wave1. Retagging them keeps later
                // finds from taking them again, and hiding them stops their scripts.
                foreach (GameObject soldier in GameObject.FindGameObjectsWithTag("Wave1").Take(int.Parse(words[1])))
                {
                    soldier.tag = "Untagged";
                    soldier.SetActive(false);
                    WaveController.TotalSoildersKilled++;
                }
                break;
            case "wait":
                // This runs seconds / FrameTime frames in all, one fewer in this loop because the
                // frame at the end of Run adds the last. For example, "wait 1" gives 50 frames, 49
                // of them here, and "wait 0" gives only the final frame.
                for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.FrameTime); i > 1; i--)
                    Frame();
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                // An unknown command runs no frame.
                return;
        }
        Frame();
        Engine.Keys.Clear();
    }

    /// <summary>Runs one frame and prints what it changed.</summary>
    static void Frame()
    {
        Engine.Frame();
        Dictionary<(GameObject, string), string> now = State();
        HashSet<GameObject> before = new HashSet<GameObject>(shown.Keys.Select(k => k.Item1));
        HashSet<GameObject> after = new HashSet<GameObject>(now.Keys.Select(k => k.Item1));
        // The null key of the time-scale row is skipped. An object counts as removed once it has
        // left Engine.Objects.
        foreach (GameObject go in before.Where(go => go != null && !after.Contains(go)))
            Console.WriteLine(go.name + " removed");
        // Rows of objects already seen print as "name property value" with empty parts dropped, so
        // the visibility row reads "Play hidden" and the time-scale row reads "time scale 0".
        foreach (KeyValuePair<(GameObject, string), string> row in now)
        {
            GameObject go = row.Key.Item1;
            string old;
            // An object that is new since the last frame prints one line, from its position row;
            // its other rows are only recorded.
            if (!before.Contains(go))
            {
                if (row.Key.Item2 == "at")
                    Console.WriteLine(go.name + " created at " + row.Value);
            }
            else if (!shown.TryGetValue(row.Key, out old) || old != row.Value)
                Console.WriteLine(string.Join(" ", new[] { go == null ? null : go.name, row.Key.Item2, row.Value }.Where(s => !string.IsNullOrEmpty(s))));
        }
        shown = now;
    }

    /// <summary>What the printed lines watch: shown or hidden, place, turn, scale and UI values.</summary>
    static Dictionary<(GameObject, string), string> State()
    {
        Dictionary<(GameObject, string), string> state = new Dictionary<(GameObject, string), string>();
        state[(null, "time scale")] = Time.timeScale.ToString(CultureInfo.InvariantCulture);
        foreach (GameObject go in Engine.Objects)
        {
            state[(go, "")] = go.activeSelf ? "shown" : "hidden";
            state[(go, "at")] = go.transform.position.ToString();
            state[(go, "faces")] = go.transform.forward.ToString();
            state[(go, "scale")] = go.transform.localScale.ToString();
            UILabel label = go.GetComponent<UILabel>();
            if (label != null)
                state[(go, "text")] = "'" + label.text + "'";
            UISlider slider = go.GetComponent<UISlider>();
            if (slider != null)
                state[(go, "slider")] = slider.sliderValue.ToString("0.00", CultureInfo.InvariantCulture);
            Camera camera = go.GetComponent<Camera>();
            if (camera != null)
                state[(go, "view")] = camera.fieldOfView.ToString(CultureInfo.InvariantCulture);
            InvEquipment equipment = go.GetComponent<InvEquipment>();
            if (equipment != null)
                state[(go, "equipped")] = string.Join(", ", equipment.equippedItems.Select(item => item.baseItem.name + " quality " + item.quality + " level " + item.itemLevel));
        }
        return state;
    }
}
