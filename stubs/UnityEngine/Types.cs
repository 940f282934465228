// Stand-in for the Unity engine (UnityEngine): the camera, physics, input, time, saved settings and
// the plain value and asset types that the game's code uses. See Engine.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera looking along +z.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public int pixelWidth { get; set; }
        public int pixelHeight { get; set; }

        // The active camera tagged MainCamera.
        public static Camera main => Host.scene.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        private float halfWidth => orthographicSize * pixelWidth / pixelHeight;

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (2 * point.x / pixelWidth - 1) * halfWidth, c.y + (2 * point.y / pixelHeight - 1) * orthographicSize, c.z + point.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 c = transform.position;
            return new Vector3(((point.x - c.x) / halfWidth + 1) * pixelWidth / 2, ((point.y - c.y) / orthographicSize + 1) * pixelHeight / 2, point.z - c.z);
        }

        /// <summary>
        /// The ray always runs along +z from 0.3 in front of the camera and ignores any camera
        /// rotation, whereas in Unity it follows the camera's forward direction.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 point) => new Ray(ScreenToWorldPoint(new Vector3(point.x, point.y, 0.3f)), new Vector3(0, 0, 1));
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest active object with a BoxCollider along the ray; the box is the collider's
        /// size times the object's world scale, at its world position.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach( GameObject gameObject in Host.scene ) {
                BoxCollider box = gameObject.GetComponent<BoxCollider>();
                if( box == null ) {
                    continue;
                }
                // Boxes are axis-aligned, with no collider centre and no rotation, whereas Unity
                // turns the box with its object.
                Vector3 centre = gameObject.transform.position, half = Vector3.Scale(box.size, gameObject.transform.lossyScale) * 0.5f;
                // Since near starts at 0, a box holding the ray's origin is hit, whereas Unity's
                // Raycast skips colliders that the ray starts inside.
                float near = 0, far = float.MaxValue;
                bool crossed = true;
                for( int i = 0; i < 3; i++ ) {
                    float low = centre[i] - Math.Abs(half[i]), high = centre[i] + Math.Abs(half[i]);
                    if( direction[i] == 0 ) {
                        crossed &= origin[i] >= low && origin[i] <= high;
                    }
                    else {
                        float t1 = (low - origin[i]) / direction[i], t2 = (high - origin[i]) / direction[i];
                        near = Math.Max(near, Math.Min(t1, t2));
                        far = Math.Min(far, Math.Max(t1, t2));
                    }
                }
                if( crossed && near <= far && near < nearest ) {
                    nearest = near;
                    hitInfo.transform = gameObject.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { Escape }

    /// <summary>
    /// The host sets the touches and the keys pressed for one frame.
    /// </summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static readonly List<KeyCode> keysDown = new List<KeyCode>();

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        internal static void clear()
        {
            touches = new Touch[0];
            keysDown.Clear();
        }
    }

    /// <summary>
    /// Both clocks move on by the host's frames only, so a run repeats exactly.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        // max is left out.
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    /// <summary>
    /// Kept in a small text file, read on first use and written by Save. The file is named by the
    /// PLAYERPREFS_FILE environment variable, by default playerprefs.txt in the user's local
    /// application data.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> values;

        private static string file => Path.GetFullPath(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "playerprefs.txt"));

        private static Dictionary<string, string> prefs => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) =>
            prefs.TryGetValue(key, out string value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result) ? result : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0) =>
            prefs.TryGetValue(key, out string value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float result) ? result : defaultValue;

        public static void SetInt(string key, int value) => prefs[key] = value.ToString(CultureInfo.InvariantCulture);

        public static void SetFloat(string key, float value) => prefs[key] = value.ToString("R", CultureInfo.InvariantCulture);

        public static bool HasKey(string key) => prefs.ContainsKey(key);

        /// <summary>
        /// Only this call writes the file; Unity also saves PlayerPrefs by itself when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, prefs.Select(pair => pair.Key + "\t" + pair.Value));
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static bool isPlaying => true;

        /// <summary>
        /// Set by Quit; the host reads it and ends.
        /// </summary>
        public static bool quitCalled;

        public static void Quit() => quitCalled = true;
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);

        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class Mathf
    {
        public static float Cos(float f) => (float)Math.Cos(f);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        /// <summary>
        /// Any index other than 0 or 1 gives z, and there is no setter, whereas Unity throws for an
        /// index outside 0 to 2 and also allows writes.
        /// </summary>
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        internal static Vector3 divide(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public class Material : Object
    {
        public Color color;

        public Material(Material source) => color = source.color;

        public Material(Color color) => this.color = color;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        private Material own;

        // A copy for this object, made on first use, as in Unity.
        public Material material => own ??= sharedMaterial = new Material(sharedMaterial);
    }

    public class Mesh : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class SkinnedMeshRenderer : Component
    {
        public Mesh sharedMesh;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// The names of the clips played, for the host's screen; the host empties it.
        /// </summary>
        public List<string> played { get; } = new List<string>();

        public void PlayOneShot(AudioClip clip) => played.Add(clip.name);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type) => this.type = type;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
