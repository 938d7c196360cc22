// Stand-in for the Unity engine's value types and services: vectors, colors, Mathf, Random, Time,
// Input, Screen, Debug, Application, PlayerPrefs, Resources, TextAsset and LayerMask.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")"; }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;
		public Vector3(float x, float y) : this(x, y, 0) { }
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 delta = target - current;
			float dist = delta.magnitude;
			if (dist <= maxDistanceDelta || dist == 0f) return target;
			return current + delta * (maxDistanceDelta / dist);
		}
		public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")"; }
	}

	public struct Quaternion
	{
		/// <summary>
		/// Quaternion carries no components here, so every value is alike; Unity's identity is the
		/// quaternion with w = 1 and x, y, z = 0.
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public static class Mathf
	{
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
	}

	public static class Random
	{
		// Seeded anew on each start of the program, as the engine does; EngineHost.Reset fixes a seed.
		static System.Random rng = new System.Random();
		internal static void Seed(int seed) { rng = new System.Random(seed); }
		// The upper bound is excluded for ints and included for floats.
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static float timeScale = 1f;
		internal static void Advance(float dt)
		{
			deltaTime = dt * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
		}
		internal static void LevelLoaded() { timeSinceLevelLoad = 0f; }
		internal static void Reset() { deltaTime = 0f; time = 0f; timeSinceLevelLoad = 0f; timeScale = 1f; }
	}

	public enum TouchPhase { Began, Moved }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
		public Vector2 position;
	}

	public enum KeyCode { None, Space }

	// Touches and key presses that the host queues last for the one frame that follows.
	public static class Input
	{
		static readonly List<Touch> queued = new List<Touch>();
		static readonly List<Touch> touches = new List<Touch>();
		static readonly HashSet<KeyCode> queuedKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static Vector3 mousePosition { get; private set; }

		internal static void Queue(TouchPhase phase, Vector2 delta)
		{
			queued.Add(new Touch { phase = phase, deltaPosition = delta, position = new Vector2(Screen.width / 2f, Screen.height / 2f) });
		}
		internal static void QueueKey(KeyCode key) { queuedKeys.Add(key); }
		internal static void BeginFrame()
		{
			touches.AddRange(queued);
			queued.Clear();
			keys.UnionWith(queuedKeys);
			queuedKeys.Clear();
			// mousePosition here is only the first touch's position, which is always the screen
			// centre, and it keeps its old value in frames without touches; Unity tracks the real
			// pointer.
			if (touches.Count > 0) mousePosition = touches[0].position;
		}
		internal static void EndFrame() { touches.Clear(); keys.Clear(); }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed here; Unity reports the actual window or display size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		// This stand-in is never the phone.
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		// The level changes at the end of the frame.
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
	}

	// Kept in memory; the host loads them from and saves them to a file.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static string GetString(string key) { return values.TryGetValue(key, out string v) ? v : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
		public static void Load(string path)
		{
			values = File.Exists(path)
				? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
				: new Dictionary<string, string>();
		}
		public static void Save(string path) { File.WriteAllText(path, JsonSerializer.Serialize(values)); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	// Tables come from Resources/<name>.txt beside the program; any other asset is missing art and
	// gives a blank placeholder prefab of that name.
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(GameObject)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (type == typeof(TextAsset))
				return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
			GameObject prefab = new GameObject(path);
			// The blank prefab is a live scene object until this queued destroy runs at the end of
			// the current or next frame, so GameObject.Find can reach it until then; a Unity
			// prefab asset is never part of the scene.
			Object.Destroy(prefab, 0f);
			return prefab;
		}
	}

	public static class LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "Floor", 8 } };
		public static int NameToLayer(string layerName)
		{
			// Unity returns -1 for a layer name that is not defined. Here a new name gets 9 plus
			// the table's size and keeps it: the first unknown name gets 9 + 2 = 11, the next 12.
			if (!layers.TryGetValue(layerName, out int n)) layers[layerName] = n = 9 + layers.Count;
			return n;
		}
	}
}
