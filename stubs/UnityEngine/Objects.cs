// Stand-in for the Unity engine (4.x API), not the engine: objects, components and the host's frame loop
// (Player), with only the members that this project calls. Rotations turn about z only (the game is flat).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		public static void Destroy(Object o) { if (o != null) Player.doomed.Add(o); }
		public static void DestroyImmediate(Object o) => Player.Kill(o);
		public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true, kept;
		internal List<Component> comps = new List<Component>();
		public Transform transform;
		public GameObject(string name = "New Game Object") { this.name = name; transform = AddComponent<Transform>(); Player.objects.Add(this); }
		/// <summary>
		/// Matches the whole name only; Unity's GameObject.Find also accepts a slash-separated path
		/// in the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Player.objects.FirstOrDefault(g => g.active && g.name == name);
		public void SetActive(bool on)
		{
			if (on == active) return;
			if (!on) foreach (var c in comps.ToList()) Player.Disable(c);
			active = on;
			if (on) foreach (var c in comps.Where(c => c.started).ToList()) Player.Send(c, "OnEnable");
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(string type) => AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(type) ?? a.GetType("UnityEngine." + type)).First(t => t != null));
		Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			// Awake, OnEnable and Start all wait for the next Player.Frame; Unity calls Awake and
			// OnEnable during AddComponent on an active object.
			c.gameObject = this; comps.Add(c); Player.fresh.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : class => comps.OfType<T>().FirstOrDefault();
		/// <summary>
		/// A message that no component has a method for does nothing here; Unity reports an error
		/// by default.
		/// </summary>
		public void SendMessage(string message) { foreach (var c in comps.ToList()) Player.Send(c, message); }
		public Animation animation => GetComponent<Animation>();
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;
		public Transform transform => gameObject.transform;
		public Animation animation => gameObject.animation;
		public GUITexture guiTexture => gameObject.GetComponent<GUITexture>();
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Returns nothing, where Unity returns a Coroutine object.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			var c = new Player.Routine { owner = this, e = routine };
			Player.cos.Add(c); Player.Step(c);
		}
	}

	public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class WaitForEndOfFrame { }

	public class Transform : Component
	{
		public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation;
		Transform p;
		internal List<Transform> kids = new List<Transform>();
		public Transform parent
		{
			get => p;
			// Keeps world position and rotation but leaves localScale alone; Unity's parent setter
			// also keeps the world scale.
			set { var w = position; var r = rotation; p?.kids.Remove(this); p = value; value?.kids.Add(this); position = w; rotation = r; }
		}
		public Vector3 position { get => p == null ? localPosition : p.TransformPoint(localPosition); set => localPosition = p == null ? value : p.InverseTransformPoint(value); }
		public Quaternion rotation { get => new Quaternion { a = localRotation.a + (p == null ? 0 : p.rotation.a) }; set => localRotation.a = value.a - (p == null ? 0 : p.rotation.a); }
		public int childCount => kids.Count;
		public Transform GetChild(int index) => kids[index];
		public Vector3 TransformPoint(Vector3 v)
		{
			v = localPosition + Turn(localRotation.a, new Vector3(v.x * localScale.x, v.y * localScale.y, v.z * localScale.z));
			return p == null ? v : p.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 v)
		{
			v = Turn(-localRotation.a, (p == null ? v : p.InverseTransformPoint(v)) - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}
		static Vector3 Turn(float degrees, Vector3 v)
		{
			double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
			return new Vector3((float)(c * v.x - s * v.y), (float)(s * v.x + c * v.y), v.z);
		}
	}

	// The host's part, not a Unity API: Frame() runs one frame, Run(seconds) runs frames for that long.
	public static class Player
	{
		internal class Routine { public MonoBehaviour owner; public IEnumerator e; public float at; public int frame; public bool endOfFrame; }
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> fresh = new List<Component>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Routine> cos = new List<Routine>();
		internal static float time;
		static int frame;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Run(float seconds) { for (float t = 0; t < seconds - 0.0001f; t += Time.deltaTime) Frame(); }

		public static void Frame()
		{
			time += Time.deltaTime; frame++;
			var added = fresh.ToList(); fresh.Clear();
			foreach (var m in new[] { "Awake", "OnEnable", "Start" }) foreach (var c in added) { c.started = true; Send(c, m); }
			Each("Update");
			foreach (var c in cos.Where(c => !c.endOfFrame && c.frame < frame && time >= c.at - 0.0001f).ToList()) if (cos.Contains(c)) Step(c);
			foreach (var a in Live<Animation>()) a.Advance(Time.deltaTime);
			Each("LateUpdate");
			foreach (var c in Live<Camera>()) c.gameObject.SendMessage("OnPostRender");
			foreach (var c in cos.Where(c => c.endOfFrame).ToList()) if (cos.Contains(c)) Step(c);
			while (doomed.Count > 0) { var o = doomed[0]; doomed.RemoveAt(0); Kill(o); }
			Input.keysBefore = new HashSet<KeyCode>(Input.keysHeld);
		}

		static void Each(string message) { foreach (var c in objects.SelectMany(g => g.comps).Where(c => c.started).ToList()) Send(c, message); }
		internal static List<T> Live<T>() where T : Behaviour => objects.Where(g => g.active).SelectMany(g => g.comps.OfType<T>()).Where(b => b.enabled).ToList();

		internal static void Send(Component c, string message)
		{
			if (c.destroyed || !c.gameObject.active || !(c is MonoBehaviour b) || !b.enabled) return;
			var k = (c.GetType(), message);
			if (!methods.TryGetValue(k, out var f))
				for (var t = k.Item1; f == null && t != null; t = t.BaseType)
					methods[k] = f = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			f?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static void Disable(Component c)
		{
			Send(c, "OnDisable");
			cos.RemoveAll(r => r.owner == c);
		}

		internal static void Step(Routine c)
		{
			if (!c.e.MoveNext()) { cos.Remove(c); return; }
			c.frame = frame;
			c.endOfFrame = c.e.Current is WaitForEndOfFrame;
			c.at = time + (c.e.Current is WaitForSeconds w ? w.seconds : 0);
		}

		internal static void Kill(Object o)
		{
			if (o == null || o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (var k in g.transform.kids.ToList()) Kill(k.gameObject);
				foreach (var c in g.comps.ToList()) Kill(c);
				g.transform.parent?.kids.Remove(g.transform);
				objects.Remove(g);
			}
			else if (o is Component c)
			{
				Disable(c);
				c.gameObject.comps.Remove(c);
			}
			o.destroyed = true;
		}
	}
}
