// Stand-in for Unity's engine: only the members that the plug-in calls, doing plain work.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        // A zero vector stays zero.
        public Vector3 normalized
        {
            get
            {
                float length = magnitude;
                // Unity also returns zero for lengths below a small epsilon, not only for exact
                // zero.
                return length > 0f ? new Vector3(x / length, y / length, z / length) : default;
            }
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class MonoBehaviour
    {
        public Transform transform { get; } = new Transform();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue) =>
            strings.TryGetValue(key, out var value) ? value : defaultValue;

        /// <summary>
        /// Values live only in this process's memory, unlike Unity, which keeps player prefs across
        /// runs.
        /// </summary>
        public static void SetString(string key, string value) => strings[key] = value;
    }
}
