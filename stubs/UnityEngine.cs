// A plain stand-in for the Unity engine, which can't be had here: the members the scripts call, and the
// engine's own work (frames, physics, coroutines, levels) that the start program and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static System.Reflection.BindingFlags;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal Object Clone() => (Object)MemberwiseClone();

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>();
			var copy = source.Copy(map);
			// References into the original point at the matching part of the copy.
			foreach (var c in map.Values.OfType<Component>())
				for (var t = c.GetType(); t != null; t = t.BaseType)
					foreach (var f in t.GetFields(Instance | Public | NonPublic | DeclaredOnly))
						if (f.GetValue(c) is Object o && map.TryGetValue(o, out var m))
							f.SetValue(c, m);
			copy.name = source.name + "(Clone)";
			copy.prefab = false;
			copy.transform.parent = null;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)map[original];
		}

		/// <summary>
		/// Destroy casts to GameObject, so a component passed in throws here, while Unity removes
		/// just that component. Without a delay the object goes at once, while Unity waits until
		/// the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj, float t = 0)
		{
			var g = (GameObject)obj;
			if (t > 0)
				Engine.Schedule(g, Later(g, t));
			else
				g.Remove();
		}

		static IEnumerator Later(GameObject g, float t)
		{
			yield return new WaitForSeconds(t);
			g.Remove();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		// A prefab is kept out of the level: it never updates or collides.
		public bool prefab;
		bool active = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => active && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag is set here. Unity also sends OnEnable or OnDisable to the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool value) => active = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		List<GameObject> Children() => Engine.objects.Where(o => o.transform.parent == transform).ToList();

		internal GameObject Copy(Dictionary<Object, Object> map)
		{
			var g = (GameObject)Clone();
			map[this] = g;
			Engine.objects.Add(g);
			g.components = components.Select(c => { var k = (Component)c.Clone(); k.gameObject = g; map[c] = k; return k; }).ToList();
			g.transform = (Transform)map[transform];
			foreach (var child in Children())
				child.Copy(map);
			return g;
		}

		internal void Remove()
		{
			foreach (var child in Children())
				child.Remove();
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public static void print(object message) => Console.WriteLine(message);
		public void StartCoroutine(IEnumerator routine) => Engine.Schedule(gameObject, routine);
	}

	public class Transform : Component
	{
		public Transform parent;
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
		public Vector3 up => rotation * new Vector3(0, 1, 0);
		public void Translate(Vector3 translation) => position += rotation * translation;
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}

	// A sphere of radius around its object's position.
	public class Collider : Component
	{
		public bool enabled = true;
		public float radius = 0.5f;
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Bodies here have no gravity, unlike Unity's default rigidbody, which falls.
		/// </summary>
		public Vector3 velocity;
		// Mass 1, over one physics step of 0.02 s.
		public void AddForce(Vector3 force) => velocity += force * 0.02f;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Material : Object
	{
		public Color color;
	}

	public class Camera : Component
	{
		public float fieldOfView = 60;
		public static Camera main => Engine.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>();
	}

	// No renderer here: the animator and the speaker print what they play.
	public class Animator : Component
	{
		public void SetBool(string name, bool value) => Console.WriteLine("anim: " + name + " " + value);
	}

	public class AudioSource : Component
	{
		/// <summary>
		/// volumeScale is ignored here.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine("sound: " + clip.name);
	}

	public class AudioClip : Object
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 back => new Vector3(0, 0, -1);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var d = target - current;
			return d.magnitude <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / d.magnitude);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		// Turns z degrees about Z, then x about X, then y about Y.
		public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			float half = degrees * MathF.PI / 360, s = MathF.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(half));
		}

		public static Quaternion LookRotation(Vector3 forward) =>
			Euler(-MathF.Asin(forward.y / forward.magnitude) * 180 / MathF.PI, MathF.Atan2(forward.x, forward.z) * 180 / MathF.PI, 0);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color red => new Color { r = 1, a = 1 };
		public static Color green => new Color { g = 1, a = 1 };
		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		// The nearest collider that the ray enters within maxDistance; one it starts inside is passed over.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			var d = ray.direction * (1 / ray.direction.magnitude);
			foreach (var c in Engine.Colliders())
			{
				var o = c.transform.position - ray.origin;
				float along = o.x * d.x + o.y * d.y + o.z * d.z, miss = o.magnitude * o.magnitude - along * along, r2 = c.radius * c.radius;
				if (o.magnitude < c.radius || along < 0 || miss > r2)
					continue;
				float t = along - MathF.Sqrt(r2 - miss);
				if (t <= maxDistance)
				{
					maxDistance = t;
					hitInfo.transform = c.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Nothing is drawn here, while Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time
	{
		public static int frameCount;
		public static float time => frameCount / 60f;
		/// <summary>
		/// Fixed at one sixtieth of a second, unlike Unity, where it is measured each frame.
		/// </summary>
		public static float deltaTime => 1 / 60f;
	}

	public enum KeyCode { Escape }

	// The program sets the axes and the keys pressed for the next frame only.
	public static class Input
	{
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
	}

	public static class Application
	{
		public static void Quit() => Engine.quit = true;
		public static void LoadLevel(string name) => Engine.Load(name);
	}

	public static class Screen
	{
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1, SystemSetting = -2;
	}

	// The engine's own work: the level's objects, the frame step at 60 frames a second, triggers and coroutines.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static string level;
		public static bool quit;
		static List<(GameObject owner, IEnumerator routine, int due)> routines = new List<(GameObject, IEnumerator, int)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// Statics keep their values, as in the engine.
		internal static void Load(string name)
		{
			objects.Clear();
			routines.Clear();
			touching.Clear();
			level = name;
			levels[name]();
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 60); i > 0 && !quit; i--)
				Step();
		}

		public static void Step()
		{
			Time.frameCount++;
			var scripts = All<MonoBehaviour>();
			// Awake runs at the start of the first Step after the script is added. Unity calls it
			// as soon as the component is added or instantiated on an active object.
			var fresh = scripts.Where(b => !b.started).ToList();
			foreach (var b in fresh)
				Call(b, "Awake");
			foreach (var b in fresh)
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (var b in scripts)
				if (Live(b.gameObject))
					Call(b, "Update");
			foreach (var r in All<Rigidbody>())
				r.transform.position += r.velocity * Time.deltaTime;
			Touch();
			foreach (var r in routines.Where(r => !objects.Contains(r.owner) || Time.frameCount >= r.due).ToList())
			{
				routines.Remove(r);
				if (objects.Contains(r.owner))
					Schedule(r.owner, r.routine);
			}
			Input.axes.Clear();
			Input.keys.Clear();
		}

		// Runs the routine to its next yield; a destroyed owner's routines stop.
		internal static void Schedule(GameObject owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((owner, routine, Time.frameCount + (routine.Current is WaitForSeconds w ? (int)Math.Round(w.seconds * 60) : 1)));
		}

		internal static List<Collider> Colliders() => All<Collider>().Where(c => c.enabled).ToList();

		static List<T> All<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
		static bool Live(GameObject g) => g.activeInHierarchy && objects.Contains(g);
		static bool On(Collider c) => c.enabled && Live(c.gameObject);

		static void Call(MonoBehaviour b, string message, params object[] args) =>
			b.GetType().GetMethod(message, Instance | Public | NonPublic)?.Invoke(b, args);

		// OnTriggerEnter goes to both objects once, when two colliders begin to overlap.
		static void Touch()
		{
			// Any two overlapping enabled colliders get OnTriggerEnter here. Unity sends it only
			// when one of them is a trigger and one has a Rigidbody.
			var all = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!On(a) || !On(b) || Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
						continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)))
					{
						Enter(a, b);
						Enter(b, a);
					}
				}
			touching = now;
		}

		static void Enter(Collider self, Collider other)
		{
			foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
				Call(b, "OnTriggerEnter", other);
		}
	}
}
