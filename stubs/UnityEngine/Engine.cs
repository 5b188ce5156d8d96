// Stand-in for the Unity engine: only the members that the scripts and the example call, with
// Engine.Frame playing the engine's part of a frame. No physics or rendering past that.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class MonoBehaviour : Component
    {
        internal bool Started;
    }

    public class GameObject
    {
        public string name, tag;
        public Transform transform = new Transform();
        public bool activeSelf = true;
        internal readonly List<Component> Components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.Objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            Components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => Components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;
    }

    public class Transform
    {
        public Vector3 position;
    }

    public record struct Vector3(float x, float y, float z)
    {
        // Steps from current towards target by at most maxDistanceDelta, landing on target exactly.
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
            float distance = MathF.Sqrt(dx * dx + dy * dy + dz * dz);
            if (distance <= maxDistanceDelta)
                return target;
            float share = maxDistanceDelta / distance;
            return new Vector3(current.x + dx * share, current.y + dy * share, current.z + dz * share);
        }
    }

    public record struct Vector3Int(int x, int y);

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1, 1, 1, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Collider2D : Component
    {
    }

    public class Sprite
    {
        public string name;
    }

    public enum KeyCode
    {
        Space, A, D, W, S, UpArrow, DownArrow, LeftArrow, RightArrow,
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.KeysDown.Contains(key);
    }

    public static class Time
    {
        // Scripts read it in FixedUpdate, where it is the fixed timestep.
        public static float deltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class SerializeField : Attribute
    {
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);
        // max is exclusive; Range(n, n) gives n.
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    /// <summary>
    /// The engine's part of a frame: Start once, FixedUpdate, trigger messages, then Update.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly HashSet<(Collider2D, Collider2D)> Overlaps = new HashSet<(Collider2D, Collider2D)>();
        internal static KeyCode[] KeysDown = new KeyCode[0];

        // Runs one frame in which the given keys went down.
        public static void Frame(params KeyCode[] keys)
        {
            KeysDown = keys;
            var scripts = Objects.SelectMany(o => o.Components).OfType<MonoBehaviour>().ToList();
            foreach (var script in scripts.Where(s => !s.Started))
            {
                script.Started = true;
                Send(script, "Start");
            }
            scripts.ForEach(s => Send(s, "FixedUpdate"));
            // 1x1 boxes at transform.position overlap while both axes differ by less than 1.
            var colliders = Objects.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            foreach (var a in colliders)
            {
                foreach (var b in colliders.Where(b => b != a))
                {
                    Vector3 p = a.transform.position, q = b.transform.position;
                    bool overlapping = Math.Abs(p.x - q.x) < 1 && Math.Abs(p.y - q.y) < 1;
                    if (overlapping ? Overlaps.Add((a, b)) : Overlaps.Remove((a, b)))
                    {
                        foreach (var script in a.gameObject.Components.OfType<MonoBehaviour>())
                            Send(script, overlapping ? "OnTriggerEnter2D" : "OnTriggerExit2D", b);
                    }
                }
            }
            scripts.ForEach(s => Send(s, "Update"));
            KeysDown = new KeyCode[0];
        }

        // Messages are private methods found by name, as the engine finds them.
        private static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(script, args);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        // The host tells how a scene is built, as the editor's scene file would.
        public static void Register(string sceneName, Action build) => Scenes[sceneName] = build;

        // Drops every object of the scene and builds the named scene anew.
        public static void LoadScene(string sceneName)
        {
            Engine.Objects.Clear();
            Engine.Overlaps.Clear();
            Scenes[sceneName]();
        }
    }
}

namespace UnityEngine.Tilemaps
{
    public class ITilemap
    {
    }

    public struct TileData
    {
        public Sprite sprite;
    }

    public class Tile
    {
        public Sprite sprite;

        public virtual void GetTileData(Vector3Int position, ITilemap tilemap, ref TileData tileData)
        {
            tileData.sprite = sprite;
        }
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : Attribute
    {
    }
}
