// A plain stand-in of the Unity engine: screen, input, time, settings, resources, log and the
// components the game uses, only the members it calls.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum ScreenOrientation { Portrait }

    public enum DeviceOrientation { Unknown, Portrait, LandscapeLeft }

    public static class Screen
    {
        public static int width;
        public static int height;
        public static ScreenOrientation orientation { get; set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static DeviceOrientation deviceOrientation { get; set; }
    }

    public static class Time
    {
        /// <summary>
        /// Seconds since the program started, moved on by Engine.Wait.
        /// </summary>
        public static float time { get { return (float)(Engine.clock.Elapsed.TotalSeconds + Engine.waited); } }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    /// <summary>
    /// Settings kept in a file: one "key=value" line each.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values = new Dictionary<string, string>();
        private static string file;

        internal static void Load(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int split = line.IndexOf('=');
                    if (split > 0) values[line.Substring(0, split)] = line.Substring(split + 1);
                }
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(file, lines);
        }

        public static int GetInt(string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? int.Parse(value) : 0;
        }

        public static void SetInt(string key, int value) { values[key] = value.ToString(); }

        public static string GetString(string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value) { values[key] = value; }

        public static void DeleteKey(string key) { values.Remove(key); }
    }

    public class WaitForSeconds
    {
        /// <summary>
        /// The time is ignored and StartCoroutine runs straight through, so yielding this waits for
        /// nothing, unlike the engine, which resumes after that many seconds.
        /// </summary>
        public WaitForSeconds(float seconds)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        /// <summary>
        /// Blank placeholder art named after its path.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            // Every path gives a new blank asset here, where the engine returns null for a path
            // with no asset.
            T asset = new T();
            asset.name = path;
            return asset;
        }
    }

    public class Renderer : Component
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;

        /// <summary>
        /// Makes no sound here.
        /// </summary>
        public void Play()
        {
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main;
        public float orthographicSize = 5f;

        public Camera()
        {
            // The first camera made becomes main here; the engine gives the first enabled camera
            // tagged MainCamera.
            if (main == null) main = this;
        }

        /// <summary>
        /// An orthographic camera: orthographicSize is half the screen's height in world units.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            float unit = 2 * orthographicSize / Screen.height;
            return new Vector3(transform.position.x + (point.x - Screen.width / 2f) * unit,
                               transform.position.y + (point.y - Screen.height / 2f) * unit, transform.position.z + point.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            float unit = 2 * orthographicSize / Screen.height;
            return new Vector3((point.x - transform.position.x) / unit + Screen.width / 2f,
                               (point.y - transform.position.y) / unit + Screen.height / 2f, point.z - transform.position.z);
        }
    }
}
