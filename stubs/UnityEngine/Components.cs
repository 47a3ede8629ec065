// Stand-in for the Unity engine's built-in components and services: they keep their state and print what a
// player would see or hear of them. No rendering, sound or real physics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Time
    {
        public static float deltaTime => Engine.FrameTime * Engine.timeScale;
        public static float unscaledDeltaTime => Engine.FrameTime;
        public static float time => (float)Engine.time;
        public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = value; }
    }

    /// <summary>Kept in memory; loaded from and saved to the file that PLAYERPREFS_FILE names, when it is set.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
        internal static readonly Dictionary<string, int> values = File.Exists(file ?? "")
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value)
        {
            values[key] = value;
            if (!string.IsNullOrEmpty(file)) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public static string productName = "Game";
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
        public static void Quit()
        {
            Engine.SendAll("OnApplicationQuit");
            Engine.quit = true;
        }
        public static AsyncOperation LoadLevelAsync(int index)
        {
            var op = new AsyncOperation { buildIndex = index };
            Engine.loads.Add(op);
            return op;
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.mouse;
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player", "Shootable" };
        public static int NameToLayer(string name) => Array.IndexOf(names, name);
        public static int GetMask(params string[] layers) => layers.Aggregate(0, (mask, l) => mask | 1 << NameToLayer(l));
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            Engine.Raycast(origin, direction, out hitInfo, maxDistance, -1);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Engine.Raycast(ray.origin, ray.direction, out hitInfo, float.MaxValue, -1);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            Engine.Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
    }

    /// <summary>An axis-aligned box around the collider's center.</summary>
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        internal abstract Vector3 HalfSize { get; }
        internal (Vector3, Vector3) Box() => (transform.position + transform.rotation * center, HalfSize);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 HalfSize => size / 2;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 HalfSize => Vector3.one * radius;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2;
        internal override Vector3 HalfSize => new Vector3(radius, height / 2, radius);
    }

    public enum RigidbodyConstraints { None, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints constraints;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public bool GetBool(string name) => GetFloat(name) != 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) ? v : 0;
        public void SetTrigger(string name) => parameters[name] = 1;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public LightShadows shadows = LightShadows.Hard;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public readonly Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    /// <summary>Seen from straight above: a screen point (x, y) is the world point (x, z).</summary>
    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
        public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, 1000, position.y), new Vector3(0, -1, 0));
    }

    public enum TextureFormat { Alpha8, RGBA32 }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
        public Vector2 texelSize => new Vector2(1f / width, 1f / height);
        public void SetPixel(int x, int y, Color color) { }
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture.name };
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    /// <summary>Prints the Java call it would make on Android.</summary>
    public class AndroidJavaClass
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public void CallStatic(string methodName, params object[] args) =>
            Console.WriteLine($"AndroidJavaClass {className}.{methodName}({string.Join(", ", args)})");
        public void Dispose() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Application.LoadLevelAsync(sceneBuildIndex);
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName) => Console.WriteLine("Analytics event: " + customEventName);
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight to its destination at its speed; inside the stopping distance it stands.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3? target;
        bool stopped;
        public float speed = 3.5f, stoppingDistance;
        public Vector3 velocity { get; private set; }
        public Vector3 destination { get => target ?? transform.position; set => SetDestination(value); }
        public bool SetDestination(Vector3 target) { this.target = target; return true; }
        public void Stop() { stopped = true; velocity = Vector3.zero; }

        internal void Move(float dt)
        {
            velocity = Vector3.zero;
            if (stopped || target == null || speed <= 0) return;
            var to = target.Value - transform.position;
            var distance = to.magnitude;
            if (distance <= stoppingDistance || dt <= 0) return;
            velocity = to / distance * speed;
            transform.position += to / distance * Math.Min(speed * dt, distance);
            if (to.x != 0 || to.z != 0) transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0, to.z));
        }
    }
}
