// Stand-in for the Unity engine (its Unity 4 scripting API), which can't run here. It holds only the
// members that the game's scripts call and runs them the way the engine does; renderer, audio,
// animation, URL and quit only record what was asked and print one line. Engine.cs is the engine's
// own side: scenes, frames and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum KeyCode { Escape }
    public enum WrapMode { Default, Loop }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 up = new Vector3(0, 1, 0);
        public static readonly Vector3 forward = new Vector3(0, 0, 1);

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public Vector3 normalized
        {
            get { float length = (float)Math.Sqrt(x * x + y * y + z * z); return length > 0 ? this * (1 / length) : this; }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
        }
    }

    /// <summary>
    /// A rotation, held plainly as the directions that it turns +z (forward) and +y (up) to.
    /// </summary>
    public struct Quaternion
    {
        Vector3 forward, up;

        public static readonly Quaternion identity = new Quaternion { forward = Vector3.forward, up = Vector3.up };

        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            Vector3 right = Vector3.Cross(Vector3.up, f).normalized;
            return new Quaternion { forward = f, up = Vector3.Cross(f, right) };
        }

        /// <summary>Turns a vector from local space into world space.</summary>
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            return Vector3.Cross(q.up, q.forward) * v.x + q.up * v.y + q.forward * v.z;
        }
    }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// The object or component is removed at once here, while Unity delays destruction until
        /// the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
                Engine.Remove(go);
            else
                ((Component)obj).Detach();
        }

        /// <summary>Clones a game object with its scripts into the scene; the clone starts next frame.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only game objects can be cloned here, and a component throws an
            // InvalidCastException. Unity's Instantiate also clones a component, together with its
            // object, and returns the cloned component.
            GameObject source = (GameObject)original;
            GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
            clone.SetActive(source.activeSelf);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                clone.Attach(c.Copy());
            return clone;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Engine.objects.Where(go => go.activeSelf).SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool destroyed;

        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        internal virtual Component Copy()
        {
            Component copy = (Component)MemberwiseClone();
            copy.destroyed = false;
            return copy;
        }

        internal void Detach()
        {
            destroyed = true;
            gameObject.components.Remove(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }

        public static void print(object message) { Debug.Log(message); }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public bool activeSelf { get; private set; }
        public Transform transform { get; private set; }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        /// <summary>A new object is active and placed in the scene that is loaded.</summary>
        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Unlike Unity, showing or hiding an object here sends no OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        /// <summary>
        /// Calls the method of that name, whatever its access, on every script of an active object.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in activeSelf ? components.ToArray() : new Component[0])
            {
                var method = Engine.Method(c.GetType(), methodName);
                if (method == null)
                    continue;
                var parameters = method.GetParameters();
                method.Invoke(c, parameters.Length == 0 ? null : new[] { Convert.ChangeType(value, parameters[0].ParameterType, CultureInfo.InvariantCulture) });
                received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that was never defined gives an empty array here, while Unity throws.
            return Engine.objects.Where(go => go.activeSelf && go.tag == tag).ToArray();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        /// <summary>Turns +z toward the target.</summary>
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;
    }

    public class Rigidbody : Component
    {
        /// <summary>The world-space force applied so far.</summary>
        public Vector3 force;

        /// <summary>Applies a force given in the object's local space.</summary>
        public void AddRelativeForce(float x, float y, float z)
        {
            Vector3 world = transform.rotation * new Vector3(x, y, z);
            force = force + world;
            Engine.Print(name + ": force " + world);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; Engine.Print(name + ": play " + clip.name); }
        public void Stop() { isPlaying = false; Engine.Print(name + ": stop " + clip.name); }
        public void PlayOneShot(AudioClip sound) { Engine.Print(name + ": sound " + sound.name); }
    }

    public class AnimationState
    {
        public WrapMode wrapMode;
    }

    public class Animation : Component
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public AnimationState this[string clipName]
        {
            get
            {
                AnimationState state;
                if (!states.TryGetValue(clipName, out state))
                    states[clipName] = state = new AnimationState();
                return state;
            }
        }

        /// <summary>A clip plays until another is played.</summary>
        public void Play(string clipName) { playing = clipName; Engine.Print(name + ": animation " + clipName); }
        public bool IsPlaying(string clipName) { return playing == clipName; }
    }

    public class AsyncOperation
    {
        internal int level;
        public float progress { get; internal set; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>Scaled time since start.</summary>
        public static float time { get; internal set; }
        /// <summary>Real time since start, whatever the scale.</summary>
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and only as ints, so they are lost when the program exits.
        /// Unity writes them to disk and also stores floats and strings.
        /// </summary>
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { ints[key] = value; }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get { return Engine.SceneNames[loadedLevel]; } }

        /// <summary>The scene is replaced at the start of the next frame.</summary>
        public static void LoadLevel(int index) { Engine.pendingLevel = index; }
        public static void LoadLevel(string name) { LoadLevel(Array.IndexOf(Engine.SceneNames, name)); }

        public static AsyncOperation LoadLevelAsync(int index) { return Engine.loading = new AsyncOperation { level = index }; }

        public static void OpenURL(string url) { Engine.Print("open " + url); }
        public static void Quit() { Engine.QuitRequested = true; Engine.Print("quit"); }

        /// <summary>Writes a blank placeholder file of that name.</summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            File.WriteAllBytes(filename, new byte[0]);
            Engine.Print("screenshot " + filename + " at " + superSize + "x");
        }
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) { return Engine.Keys.Contains(key); }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed values that nothing updates, while Unity reports the real screen.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static bool fullScreen;
    }

    public static class Random
    {
        /// <summary>The maximum is excluded.</summary>
        public static int Range(int min, int max) { return Engine.random.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message.ToString()); }
        public static void LogWarning(object message) { Engine.Print("warning: " + message); }
        public static void LogError(object message) { Engine.Print("error: " + message); }
    }
}
