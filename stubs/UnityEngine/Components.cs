// Stand-in for the Unity engine (not Unity): the built-in components, assets and static services
// that the game's scripts call, doing only what the scripts need of them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A sphere of the given radius around the object's position.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    /// <summary>Moves its transform over a flat ground at y = 0.</summary>
    public class CharacterController : Collider
    {
        [SerializeField] bool grounded;
        public bool isGrounded { get { return grounded; } }
        public void Move(Vector3 motion)
        {
            Vector3 target = transform.position + motion;
            grounded = target.y <= 0;
            if (grounded) target.y = 0;
            transform.position = target;
        }
    }

    /// <summary>Keeps the name of the last state played.</summary>
    public class Animator : Behaviour
    {
        [SerializeField] string state = "";
        public string State { get { return state; } }
        public void Play(string stateName) { state = stateName; }
    }

    /// <summary>Counts its plays.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        [SerializeField] int plays;
        public int Plays { get { return plays; } }
        public void Play() { plays++; }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class Camera : Behaviour
    {
        /// <summary>The first active camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get { return Engine.objects.Where(g => g.tag == "MainCamera" && !g.destroyed && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
        /// <summary>Screen points over a 1920 x 1080 screen to 0..1.</summary>
        public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / 1920f, position.y / 1080f, position.z); }
    }

    public static class RectTransformUtility
    {
        /// <summary>UI is drawn as a screen overlay, so a UI world position is already in screen points.</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return new Vector2(worldPoint.x, worldPoint.y); }
    }

    /// <summary>What the host registered under a path, else a blank placeholder named after it (missing art).</summary>
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> assets = new Dictionary<(string, Type), Object>();

        public static void Register(string path, Object asset)
        {
            if (asset is GameObject g) Engine.MakeAsset(g);
            assets[(path, asset.GetType())] = asset;
        }
        public static T Load<T>(string path) where T : Object
        {
            if (!assets.TryGetValue((path, typeof(T)), out Object asset))
            {
                string name = path.Substring(path.LastIndexOf('/') + 1);
                if (typeof(T) == typeof(GameObject)) asset = new GameObject(name);
                else asset = (Object)Activator.CreateInstance(typeof(T));
                asset.name = name;
                Register(path, asset);
            }
            return (T)asset;
        }
    }

    /// <summary>Kept in memory; after UseFile, also in a plain text file, one "key, kind, value" line each, tab separated.</summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
        static string file;

        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string[] parts in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2]) : (object)parts[2];
        }
        public static IEnumerable<KeyValuePair<string, object>> All { get { return values.ToArray(); } }
        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void SetString(string key, string value) { values[key] = value; Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
        static void Save()
        {
            if (file != null) File.WriteAllLines(file, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "int" : "string") + "\t" + kv.Value));
        }
    }

    public enum KeyCode { Space }

    /// <summary>No keyboard or mouse here: the host's input is the on-screen joysticks and buttons.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static float GetAxis(string axisName) { return 0; }
        public static bool GetKey(KeyCode key) { return false; }
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Console.WriteLine("[open url] " + url); }
    }
}
