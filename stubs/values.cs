// Stand-in of the Unity engine, not the engine itself: its value types and static services
// (vectors, colour, random numbers, time, input, stored preferences, application). Only what src/
// calls; the host sets the input and reads the stored values.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    // Only turns about z are made by the scripts, so only those are kept.
    public struct Quaternion
    {
        public float z_degrees;

        public static Quaternion identity { get { return new Quaternion(); } }

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { z_degrees = euler.z };
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color operator +(Color x, Color y)
        {
            return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
        }

        public static Color operator -(Color x, Color y)
        {
            return new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
        }
    }

    public static class Mathf
    {
        public static float Abs(float value)
        {
            return System.Math.Abs(value);
        }
    }

    public static class Random
    {
        internal static System.Random source = new System.Random();

        // The maximum is exclusive for whole numbers and inclusive for floats.
        public static int Range(int min, int max)
        {
            return max <= min ? min : source.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)source.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return 1.0F / 60.0F; } }

        public static float time { get; internal set; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81F);
    }

    public enum KeyCode
    {
        Backspace,
        Escape
    }

    // Set by the host: the pointer, the held mouse button, the held and released keys (by lower-case
    // name, e.g. "z", "escape") and the device tilt.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static Vector3 acceleration;
        public static bool mouse_held;
        public static HashSet<string> keys_held = new HashSet<string>();
        public static HashSet<string> keys_up = new HashSet<string>();

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouse_held;
        }

        public static bool GetKey(string name)
        {
            return keys_held.Contains(name);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keys_up.Contains(key.ToString().ToLowerInvariant());
        }
    }

    // Values in memory; a value read as another type than it was stored reads as absent.
    public static class PlayerPrefs
    {
        static SortedDictionary<string, object> values = new SortedDictionary<string, object>(System.StringComparer.Ordinal);

        public static IEnumerable<KeyValuePair<string, object>> all { get { return values; } }

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out object value) && value is int number ? number : 0;
        }

        public static float GetFloat(string key)
        {
            return values.TryGetValue(key, out object value) && value is float number ? number : 0;
        }

        public static string GetString(string key)
        {
            return values.TryGetValue(key, out object value) && value is string text ? text : "";
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            engine.say("url: " + url);
        }

        public static void Quit()
        {
            engine.say("quit");
            engine.quit = true;
        }
    }
}
