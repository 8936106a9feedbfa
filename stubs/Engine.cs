// Stand-in for the Unity engine's own side, the least that the example and the tests need: it holds
// the scene's objects, builds a scene when a level loads, runs frames on a deterministic clock (Start
// once, then Update on active objects, then coroutines) and takes the keys held.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float until;
            public int frame;
        }

        /// <summary>Scene 0 is the main menu, scene 1 the game.</summary>
        public static readonly string[] SceneNames = { "MainMenu", "Game" };
        /// <summary>Seconds of real time that one frame takes.</summary>
        public const float FrameTime = 0.02f;

        /// <summary>Builds the objects of the scene with that index.</summary>
        public static Action<int> BuildScene;
        /// <summary>Told once a scene is built, before its scripts start.</summary>
        public static Action SceneBuilt;
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        /// <summary>Every line that the stand-ins printed.</summary>
        public static readonly List<string> Printed = new List<string>();
        public static bool QuitRequested;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int pendingLevel = -1;
        internal static AsyncOperation loading;
        internal static readonly System.Random random = new System.Random();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frameCount;

        public static IEnumerable<GameObject> Objects { get { return objects; } }

        /// <summary>The scene's object of that name, shown or hidden.</summary>
        public static GameObject Find(string name) { return objects.FirstOrDefault(go => go.name == name); }

        /// <summary>Takes an object out of the scene, to be cloned as a prefab.</summary>
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            return go;
        }

        /// <summary>Empties the scene and everything the engine keeps, saved preferences too.</summary>
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            PlayerPrefs.ints.Clear();
            Printed.Clear();
            Keys.Clear();
            QuitRequested = false;
            loading = null;
            pendingLevel = -1;
            Time.timeScale = 1;
            Time.time = Time.realtimeSinceStartup = 0;
        }

        public static void Print(string line)
        {
            Printed.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>
        /// Runs one frame: a finished async load or a pending level switches the scene first.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            if (loading != null)
            {
                if (loading.progress >= 0.9f)
                {
                    pendingLevel = loading.level;
                    loading = null;
                }
                else
                    loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
            }
            if (pendingLevel >= 0)
                Load();
            Time.realtimeSinceStartup += FrameTime;
            Time.time += FrameTime * Time.timeScale;

            List<MonoBehaviour> scripts = objects.Where(go => go.activeSelf).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
                if (Running(script))
                {
                    script.started = true;
                    Call(script, "Start");
                }
            foreach (MonoBehaviour script in scripts)
                if (script.started && Running(script))
                    Call(script, "Update");

            foreach (Routine routine in routines.ToList())
            {
                if (!Running(routine.owner))
                    routines.Remove(routine);
                else if (routine.frame < frameCount && Time.time >= routine.until && !Step(routine))
                    routines.Remove(routine);
            }
        }

        static void Load()
        {
            objects.Clear();
            routines.Clear();
            Application.loadedLevel = pendingLevel;
            pendingLevel = -1;
            BuildScene(Application.loadedLevel);
            if (SceneBuilt != null)
                SceneBuilt();
        }

        static bool Running(MonoBehaviour script)
        {
            return !script.destroyed && script.gameObject.activeSelf;
        }

        static void Call(MonoBehaviour script, string methodName)
        {
            MethodInfo method = Method(script.GetType(), methodName);
            if (method != null)
                method.Invoke(script, null);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            MethodInfo method;
            if (!methods.TryGetValue((type, name), out method))
                methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method;
        }

        internal static void Remove(GameObject go)
        {
            objects.Remove(go);
            foreach (Component c in go.components)
                c.destroyed = true;
        }

        /// <summary>Runs the routine to its first yield now, as the engine does.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            if (Step(routine))
                routines.Add(routine);
        }

        /// <summary>Runs a routine to its next yield; false once it has ended.</summary>
        static bool Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
                return false;
            WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
            routine.until = Time.time + (wait != null ? wait.seconds : 0);
            routine.frame = frameCount;
            return true;
        }
    }
}
