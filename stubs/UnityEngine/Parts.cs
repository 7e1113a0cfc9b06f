// Stand-in for the Unity engine (not Unity itself): camera, GUI, audio, 2D physics parts and PlayerPrefs,
// only the members the game's scripts call. Nothing is drawn or heard.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The camera tagged MainCamera; mainCamera is Unity 4's older name for it.
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public static Camera mainCamera { get { return main; } }
        public float pixelWidth { get { return Screen.width; } }
        public float pixelHeight { get { return Screen.height; } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public int fontSize;
        public Color color = new Color(1, 1, 1, 1);
        public Vector2 pixelOffset;
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
    }

    public class Material : Object
    {
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    // A blank placeholder: only its length.
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake;
        float playingUntil;

        public bool isPlaying { get { return Time.time < playingUntil; } }

        public void Play()
        {
            playingUntil = Time.time + clip.length;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1;
    }

    // A box from its transform's position and scale.
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            Vector3 sa = transform.lossyScale, sb = other.transform.lossyScale;
            return System.Math.Abs(a.x - b.x) * 2 < System.Math.Abs(sa.x) + System.Math.Abs(sb.x)
                && System.Math.Abs(a.y - b.y) * 2 < System.Math.Abs(sa.y) + System.Math.Abs(sb.y);
        }
    }

    /// <summary>
    /// Empty here; Unity's Collision2D carries the colliders and the contact points.
    /// </summary>
    public class Collision2D
    {
    }

    // Kept in memory; Save writes them to the file at path, which the next start reads back.
    public static class PlayerPrefs
    {
        static string file = "PlayerPrefs.txt";
        static Dictionary<string, string> entries;

        public static string path
        {
            get { return file; }
            set { file = value; entries = null; }
        }

        static Dictionary<string, string> Entries()
        {
            if (entries == null)
                entries = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
            return entries;
        }

        public static string GetString(string key)
        {
            string value;
            return Entries().TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Entries()[key] = value;
        }

        /// <summary>
        /// Entries are written only when Save is called; Unity also saves them when the application
        /// quits.
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(file, Entries().Select(e => e.Key + "\t" + e.Value));
        }
    }
}
