// A plain stand-in for the Unity engine (UnityEngine), not Unity itself: the host's side that plays
// frames and keeps the Resources assets, and the engine's small value types and services.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// What the Unity player and editor do around the scripts: plays frames, holds the assets that
    /// Resources.Load finds, and clears the scene.
    /// </summary>
    public static class UnityHost
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<GameObject> toDestroy = new List<GameObject>();
        internal static Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();

        /// <summary>
        /// One frame: Start for the behaviours that have not started, then Update for all, on active
        /// objects; objects given to Destroy go at its end.
        /// </summary>
        public static void PlayFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;

            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!behaviour.isStarted && behaviour.gameObject.activeSelf)
                {
                    behaviour.isStarted = true;
                    behaviour.Send("Start");
                }
            }

            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.isStarted && behaviour.gameObject.activeSelf)
                {
                    behaviour.Send("Update");
                }
            }

            foreach (GameObject go in toDestroy)
            {
                go.Remove();
            }
            toDestroy.Clear();
        }

        /// <summary>
        /// Puts a prefab at a Resources path, inactive and out of the scene.
        /// </summary>
        public static void AddAsset(string path, GameObject prefab)
        {
            prefab.Remove();
            assets[path] = prefab;
        }

        public static void ClearScene()
        {
            scene.Clear();
            toDestroy.Clear();
            assets.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in scene.ToArray())
            {
                if (go.activeSelf)
                {
                    foreach (Component component in go.components)
                    {
                        MonoBehaviour behaviour = component as MonoBehaviour;
                        if (behaviour != null)
                        {
                            behaviours.Add(behaviour);
                        }
                    }
                }
            }
            return behaviours;
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            GameObject prefab;
            UnityHost.assets.TryGetValue(path, out prefab);
            return prefab;
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            get;
            internal set;
        }

        public static float time
        {
            get;
            internal set;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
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

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        /// <summary>
        /// Moves current toward target by at most maxDistanceDelta, landing on target when it is
        /// that close.
        /// </summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta || distance == 0f)
            {
                return target;
            }
            return current + (target - current) * (maxDistanceDelta / distance);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public static class Mathf
    {
        public static float Max(float a, float b)
        {
            return a > b ? a : b;
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        /// <summary>
        /// A value from min to max, both included.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * (random.Next(0, 16777217) / 16777216f);
        }

        /// <summary>
        /// A value from min up to max, max excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}
