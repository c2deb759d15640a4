// Stand-in for the Unity engine (UnityEngine, the Unity 4 API as the scripts call it): no rendering,
// physics or sound. Lifecycle, messages, Invoke, Instantiate, scene loads and resources act as the engine does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Space, Escape }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() { return $"({x:0.##}, {y:0.##})"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public override string ToString() { return $"({x:0.##}, {y:0.##}, {z:0.##})"; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public float yMax { get { return y + height; } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Bounds { public Vector3 size; }

    public class Object
    {
        public virtual string name { get; set; }
        internal Object Copy() { return (Object)MemberwiseClone(); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone((GameObject)original, position); }
        public static void Destroy(Object obj) { Engine.doomed.Add((GameObject)obj); }
    }

    public class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal bool self = true, asset, destroyed;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            comps.Add(transform);
            Engine.objects.Add(this);
        }
        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public void SetActive(bool value) { self = value; Engine.Wake(this); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            comps.Add(c);
            Engine.Wake(this);
            return c;
        }
        public Component GetComponent(Type type) { return comps.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component[] GetComponents(Type type) { return comps.Where(type.IsInstanceOfType).ToArray(); }
        public Component GetComponentInChildren(Type type)
        {
            return GetComponent(type) ?? transform.children.Select(c => c.gameObject.GetComponentInChildren(type)).FirstOrDefault(c => c != null);
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Collider2D collider2D { get { return gameObject.collider2D; } }
        public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        internal Transform up;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition, eulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent
        {
            get { return up; }
            set { if (up != null) up.children.Remove(this); up = value; if (value != null) value.children.Add(this); }
        }
        public Vector3 position
        {
            get { return up == null ? localPosition : up.position + localPosition; }
            set { localPosition = up == null ? value : value - up.position; }
        }
        public Transform GetChild(int index) { return children[index]; }
        public int GetChildCount() { return children.Count; }
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
    }

    public class Renderer : Behaviour
    {
        public int sortingLayerID, sortingOrder;
        public string sortingLayerName = "Default";
        public Bounds bounds { get { return new Bounds { size = transform.localScale }; } }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Color color = new Color(1, 1, 1, 1); }
    public class Collider2D : Behaviour { }
    public class EdgeCollider2D : Collider2D { public Vector2[] points = new Vector2[0]; }
    public class Collision2D { public GameObject gameObject; }
    public class Rigidbody2D : Component { public Vector2 velocity; public float gravityScale = 1; }

    public class Animator : Behaviour
    {
        public Dictionary<string, int> parameters = new Dictionary<string, int>();
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { int v; return parameters.TryGetValue(name, out v) ? v : 0; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; Debug.Log("effect played: " + name); }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; Debug.Log("sound played: " + name); }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    public class Sprite : Object { }
    public class Material : Object { }
    public class TextAsset : Object { public string text; }

    public static class Time { public static float deltaTime, timeScale = 1; }
    public static class Screen { public static int width = 1280, height = 720; }
    public static class Input { public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); } }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    public static class Random
    {
        public static int Range(int min, int max) { return Engine.random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)Engine.random.NextDouble() * (max - min); }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            if (file.EndsWith(".txt")) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            return new Material { name = Path.GetFileName(path) };
        }
    }

    public static class Application
    {
        public static string loadedLevelName, lastURL;
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-user-data");
        public static void LoadLevel(string name) { Engine.nextLevel = name; }
        public static void OpenURL(string url) { lastURL = url; Console.WriteLine("link opened: " + url); }
        public static void CaptureScreenshot(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, new byte[0]);
            Console.WriteLine("screenshot saved: " + path);
        }
    }
}
