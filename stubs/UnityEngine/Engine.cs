// Stand-in for the Unity engine's player loop (not Unity itself): the levels, the frame, plain 2D physics,
// messages by name and coroutines. The host (the start program) registers and loads levels and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pair = System.Collections.Generic.KeyValuePair<UnityEngine.Collider2D, UnityEngine.Collider2D>;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<Pair> contacts = new HashSet<Pair>();
        internal static AsyncOperation pending;
        internal static int loadedLevel;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
        }

        public static void AddLevel(string name, Action layout)
        {
            levels.RemoveAll(l => l.Key == name);
            levels.Add(new KeyValuePair<string, Action>(name, layout));
        }

        internal static string LevelName(int level)
        {
            return levels[level].Key;
        }

        public static void Load(string name)
        {
            Load(levels.FindIndex(l => l.Key == name));
        }

        internal static void Load(int level)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.kept)
                    Remove(go);
            pending = null;
            loadedLevel = level;
            levels[level].Value();
        }

        // Puts an object and its children into the level; sources that play on awake start.
        public static GameObject Place(GameObject go)
        {
            objects.Add(go);
            AudioSource source = go.GetComponent<AudioSource>();
            if (source != null && source.playOnAwake)
                source.Play();
            foreach (Transform child in go.transform.children)
                Place(child.gameObject);
            return go;
        }

        internal static void Remove(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
                Remove(child.gameObject);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
                Frame();
        }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours())
                if (!b.startCalled && Live(b))
                {
                    b.startCalled = true;
                    IEnumerator routine = Send(b, "Start", null) as IEnumerator;
                    if (routine != null)
                        StartCoroutine(b, routine);
                }
            Physics();
            foreach (MonoBehaviour b in Behaviours())
                if (b.startCalled && Live(b))
                    Send(b, "Update", null);
            // A routine is resumed in this pass once Time.time reaches its resumeAt, so one
            // started in Start that yields null takes its next step in the same frame; Unity
            // resumes it no sooner than the next frame.
            foreach (Routine r in routines.ToArray())
                if (r.owner.gameObject.destroyed || (Time.time >= r.resumeAt - 0.0001f && !Advance(r)))
                    routines.Remove(r);
            if (pending != null && pending.allowSceneActivation)
                Load(pending.level);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        static bool Live(Behaviour b)
        {
            return b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            if (Advance(r))
                routines.Add(r);
        }

        static bool Advance(Routine r)
        {
            if (!r.steps.MoveNext())
                return false;
            WaitForSeconds wait = r.steps.Current as WaitForSeconds;
            r.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
            return true;
        }

        // Each body falls and moves by its velocity, across and then up or down; a solid that it runs into
        // stops it where it was on that axis. A pair that starts to touch gets OnTriggerEnter2D (either one
        // a trigger) or OnCollisionEnter2D.
        static void Physics()
        {
            List<Collider2D> colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Collider2D>().ToList();
            HashSet<Pair> touching = new HashSet<Pair>();
            foreach (Collider2D own in colliders)
            {
                Rigidbody2D body = own.rigidbody2D;
                if (body == null)
                    continue;
                Transform t = own.transform;
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                Vector3 from = t.position;
                t.position = new Vector3(from.x + body.velocity.x * Time.deltaTime, from.y, from.z);
                if (Touches(own, colliders, touching, true))
                {
                    t.position = from;
                    body.velocity.x = 0;
                }
                from = t.position;
                t.position = new Vector3(from.x, from.y + body.velocity.y * Time.deltaTime, from.z);
                if (Touches(own, colliders, touching, true))
                {
                    t.position = from;
                    body.velocity.y = 0;
                }
                Touches(own, colliders, touching, false);
            }
            foreach (Pair pair in touching)
                if (!contacts.Contains(pair))
                {
                    bool trigger = pair.Key.isTrigger || pair.Value.isTrigger;
                    string message = trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D";
                    Send(pair.Value.gameObject, message, trigger ? pair.Key : (object)new Collision2D());
                    Send(pair.Key.gameObject, message, trigger ? pair.Value : (object)new Collision2D());
                }
            contacts = touching;
        }

        // Adds the pairs that the body overlaps, only those of two solids if solid; tells whether there was one.
        static bool Touches(Collider2D own, List<Collider2D> colliders, HashSet<Pair> touching, bool solid)
        {
            bool any = false;
            foreach (Collider2D other in colliders)
                if (other.gameObject != own.gameObject && own.Overlaps(other) && !(solid && (own.isTrigger || other.isTrigger)))
                {
                    touching.Add(new Pair(own, other));
                    any = true;
                }
            return any;
        }

        // Sends a message by name to every script on the object, as Unity does.
        public static void Send(GameObject go, string message, object argument)
        {
            // An object whose scripts lack the method gets nothing and no error; Unity's
            // SendMessage by default logs an error when no receiver is found.
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                Send(b, message, argument);
        }

        static object Send(MonoBehaviour b, string message, object argument)
        {
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return null;
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { argument };
            return method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
        internal int level;
    }

    public static class Application
    {
        public static int loadedLevel { get { return Engine.loadedLevel; } }
        public static string loadedLevelName { get { return Engine.LevelName(Engine.loadedLevel); } }

        public static void LoadLevel(int index)
        {
            LoadLevelAsync(index);
        }

        // The level is laid out at the end of the frame in which its activation is allowed.
        public static AsyncOperation LoadLevelAsync(int index)
        {
            return Engine.pending = new AsyncOperation { level = index };
        }

        // The store is not rebuilt: the address is printed.
        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s a frame and writable here; Unity's deltaTime and time are read-only and
        /// follow the real frame length.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public enum KeyCode
    {
        LeftArrow,
        RightArrow
    }

    // Holds what the host sets.
    public static class Input
    {
        /// <summary>
        /// Only stored here; touchCount ignores it, while in Unity this setting decides whether
        /// more than one touch is reported.
        /// </summary>
        public static bool multiTouchEnabled;
        public static Touch[] touches = new Touch[0];
        public static HashSet<int> mouseButtons = new HashSet<int>();
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButton(int button)
        {
            return mouseButtons.Contains(button);
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Plain fields the host sets; in Unity they are read-only and report the actual screen.
        /// </summary>
        public static int width = 480, height = 800;
    }
}
