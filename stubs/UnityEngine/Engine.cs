// Stand-in for the Unity engine (4.x API), not the engine: math, device, camera, physics, sound, animation and
// drawing, with only the members that this project calls. Nothing is drawn; what a person would see or hear
// of the game is printed, one line each. Rotations turn about z only (the game is flat).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
	}

	public struct Quaternion
	{
		internal float a;
		/// <summary>
		/// Euler keeps only z and drops x and y; Unity builds a full rotation from all three
		/// angles.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { a = z };
		public Vector3 eulerAngles => new Vector3(0, 0, (a % 360 + 360) % 360);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1, 1);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	public static class Mathf
	{
		public static float Clamp01(float v) => Math.Clamp(v, 0, 1);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	}

	public static class Random { static System.Random r = new System.Random(); public static float value => (float)r.NextDouble(); }

	/// <summary>
	/// Frames last a fixed 1/targetFrameRate, 1/30 s by default; Unity's deltaTime is the measured
	/// length of the last frame.
	/// </summary>
	public static class Time { public static float deltaTime => 1f / Application.targetFrameRate; }

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public enum SystemLanguage { Chinese, Danish, Dutch, English, Finnish, French, German, Italian, Japanese, Korean, Norwegian, Polish, Portuguese, Russian, Spanish, Swedish, Turkish, Unknown }

	public static class Application
	{
		public static int targetFrameRate = 30;
		public static SystemLanguage systemLanguage = Enum.TryParse(CultureInfo.CurrentCulture.EnglishName.Split(' ')[0], out SystemLanguage l) ? l : SystemLanguage.Unknown;
		public static void LoadLevel(string name)
		{
			Console.WriteLine("level: " + name);
			foreach (var g in Player.objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Player.Kill(g);
		}
		public static void OpenURL(string url) => Console.WriteLine("url: " + url);
		public static void Quit() => Console.WriteLine("quit");
	}

	public static class Screen { public static int width = 1024, height = 768; }

	public enum KeyCode { Escape }

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseButton0;
		public static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
		public static bool GetMouseButton(int button) => button == 0 && mouseButton0;
		public static bool GetKeyDown(KeyCode key) => keysHeld.Contains(key) && !keysBefore.Contains(key);
	}

	public static class SystemInfo { public static string deviceUniqueIdentifier = Environment.MachineName; }

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.TryGetValue(key, out var v) ? v : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main => Player.objects.Where(g => g.active && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
		/// <summary>
		/// Every camera is treated as orthographic, casting straight along +z; Unity follows the
		/// camera's own projection, which is perspective unless set to orthographic.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			float s = 2 * orthographicSize / Screen.height;
			return new Ray { origin = transform.TransformPoint(new Vector3((p.x - Screen.width / 2f) * s, (p.y - Screen.height / 2f) * s)), direction = new Vector3(0, 0, 1) };
		}
	}

	public struct Ray { public Vector3 origin, direction; }
	public struct RaycastHit { public Collider collider; }
	public class Collider : Behaviour { }

	public static class Physics
	{
		/// <summary>
		/// Each collider is tested as a unit cube in its transform's space, whatever its shape;
		/// Unity uses each collider's real geometry.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (var c in Player.Live<Collider>())
			{
				Vector3 o = c.transform.InverseTransformPoint(ray.origin), d = c.transform.InverseTransformPoint(ray.origin + ray.direction) - o;
				float near = 0, far = best;
				foreach (var (oi, di) in new[] { (o.x, d.x), (o.y, d.y), (o.z, d.z) })
				{
					if (Math.Abs(di) < 1e-6f) { if (Math.Abs(oi) > 0.5f) far = -1; continue; }
					float t1 = (-0.5f - oi) / di, t2 = (0.5f - oi) / di;
					near = Math.Max(near, Math.Min(t1, t2)); far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far) { best = near; hit.collider = c; }
			}
			return hit.collider != null;
		}
	}

	public class AudioClip : Object { public float length; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float end = -1;
		public void Play() { if (clip == null) return; Console.WriteLine("sound: " + clip.name); end = Player.time + clip.length; }
		public bool isPlaying => end >= 0 && (loop || Player.time < end);
	}

	public static class Resources
	{
		/// <summary>
		/// Reads a .wav file from a Resources folder beside the program, keeping only its name and
		/// length, and gives null if the file is missing; Unity loads assets built into the game.
		/// </summary>
		public static Object Load(string path)
		{
			string f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav");
			if (!File.Exists(f)) return null;
			byte[] b = File.ReadAllBytes(f);
			int i = 12;
			while (Encoding.ASCII.GetString(b, i, 4) != "data") i += 8 + BitConverter.ToInt32(b, i + 4);
			return new AudioClip { name = Path.GetFileName(path), length = BitConverter.ToInt32(b, i + 4) / (float)BitConverter.ToInt32(b, 28) };
		}
		public static void UnloadUnusedAssets() { }
	}

	public class AnimationClip : Object { public float length; }
	public class AnimationState { public float time, length, speed = 1; internal bool playing; }

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { length = clip.length };
		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : null;
		public void Play(string name) { if (this[name] is AnimationState s) { Stop(); s.time = 0; s.playing = true; } }
		public void Stop() { foreach (var s in states.Values) s.playing = false; }
		public bool isPlaying => states.Values.Any(s => s.playing);
		internal void Advance(float dt) { foreach (var s in states.Values.Where(s => s.playing)) s.playing = (s.time += dt * s.speed) < s.length; }
	}

	public class Texture2D : Object { public int width, height; public Texture2D(int width, int height) { this.width = width; this.height = height; } }

	public class GUITexture : Behaviour
	{
		public Texture2D texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect GetScreenRect() => new Rect(pixelInset.x + transform.position.x * Screen.width, pixelInset.y + transform.position.y * Screen.height, pixelInset.width, pixelInset.height);
	}

	/// <summary>
	/// Find always makes a shader, even for an unknown name, where Unity gives null.
	/// </summary>
	public class Shader : Object { public static Shader Find(string name) => new Shader { name = name }; }
	public class Material : Object { public Color color; public Material(Shader shader) { } public bool SetPass(int pass) => true; }
	public class Renderer : Component { public Material material; }
	public class MeshRenderer : Renderer { public Material[] materials, sharedMaterials; public Material sharedMaterial; }
	public class MeshFilter : Component { }

	public static class GL
	{
		public const int QUADS = 7;
		public static void PushMatrix() { }
		public static void LoadOrtho() { }
		public static void Begin(int mode) { }
		public static void Color(Color c) { }
		public static void Vertex3(float x, float y, float z) { }
		public static void End() { }
		public static void PopMatrix() { }
	}
}
