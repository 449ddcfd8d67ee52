// Stand-in for Unity's engine services that the game's scripts call: Time, Input, Camera, Screen,
// Application, PlayerPrefs (in memory; the host may load and save them to a file), Random, Debug,
// Gizmos (recorded), WWW (a real HTTP GET), yield instructions and Resources. The host sets the
// screen, the touches and the prefabs. Not Unity.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime => 0.02f;
		public static float timeSinceLevelLoad => time - World.levelStart;
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public static class Input
	{
		static bool held;
		static long downFrame = -1;
		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonDown(int button) => button == 0 && held && downFrame == World.frame;

		/// <summary>For the host: a finger on screen point (x, y) from the next frame on.</summary>
		public static void Touch(float x, float y)
		{
			if (!held) downFrame = World.frame + 1;
			held = true;
			mousePosition = new Vector3(x, y, 0f);
		}
		public static void Release() { held = false; }
	}

	public class Camera : Behaviour
	{
		/// <summary>World units from the screen's centre to its top edge.</summary>
		public float orthographicSize = 5f;

		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		// Orthographic: the screen's centre maps to the camera's position, p.z goes along its forward.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = orthographicSize * 2f / Screen.height;
			Quaternion r = transform.rotation;
			return transform.position + r * new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
		}
	}

	public static class Application
	{
		public static readonly List<string> OpenedURLs = new List<string>();
		public static int loadedLevel { get; internal set; } = -1;

		public static void LoadLevel(int index) => World.RequestLoad(index);
		public static void LoadLevel(string name) => World.RequestLoad(World.SceneIndex(name));

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
			OpenedURLs.Add(url);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) => values[key] = value;
		public static void DeleteAll() => values.Clear();

		/// <summary>For the host: adds the values kept in the file, one "key, i or s, value" a line split by tabs.</summary>
		public static void Load(string file)
		{
			if (!System.IO.File.Exists(file)) return;
			foreach (var line in System.IO.File.ReadAllLines(file))
			{
				var p = line.Split('\t', 3);
				if (p.Length == 3) values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[2];
			}
		}

		/// <summary>For the host: writes every value to the file, as Load reads them.</summary>
		public static void Save(string file)
		{
			System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
			var lines = new List<string>();
			foreach (var kv in values) lines.Add(kv.Key + "\t" + (kv.Value is int ? "i" : "s") + "\t" + kv.Value);
			System.IO.File.WriteAllLines(file, lines);
		}
	}

	public static class Random
	{
		static System.Random rng = new System.Random(0);
		public static void InitState(int seed) => rng = new System.Random(seed);
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
	}

	public static class Debug
	{
		static void Write(string line)
		{
			World.Log.Add(line);
			Console.WriteLine(line);
		}
		public static void Log(object message) => Write(message == null ? "Null" : message.ToString());
		public static void LogError(object message) => Write("Error: " + message);
	}

	public static class Gizmos
	{
		/// <summary>What was drawn: the shape, its centre and size, and the colour.</summary>
		public static readonly List<string> Drawn = new List<string>();
		public static Color color;
		static void Draw(string shape, Vector3 c, object size) => Drawn.Add(shape + " " + c + " " + size + " " + color);
		public static void DrawCube(Vector3 center, Vector3 size) => Draw("Cube", center, size);
		public static void DrawWireCube(Vector3 center, Vector3 size) => Draw("WireCube", center, size);
		public static void DrawSphere(Vector3 center, float radius) => Draw("Sphere", center, radius);
		public static void DrawWireSphere(Vector3 center, float radius) => Draw("WireSphere", center, radius);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	/// <summary>A real HTTP GET; a coroutine that yields it goes on once the answer is in.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;
		public string text { get; private set; } = "";
		public string error { get; private set; }
		public bool isDone => task.IsCompleted;

		public WWW(string url) { task = Get(url); }

		async Task Get(string url)
		{
			try
			{
				var answer = await client.GetAsync(url).ConfigureAwait(false);
				text = await answer.Content.ReadAsStringAsync().ConfigureAwait(false);
				if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
		}

		internal void Wait() => task.Wait();

		public static string EscapeURL(string s) => Uri.EscapeDataString(s);
	}

	public static class Resources
	{
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static Resources() { World.OnReset += prefabs.Clear; }
		/// <summary>For the host: a prefab (made by World.Prefab) that Load finds under this name.</summary>
		public static void Add(string name, GameObject prefab) => prefabs[name] = prefab;
		public static Object Load(string name) => prefabs.TryGetValue(name, out var p) ? p : null;
	}
}
