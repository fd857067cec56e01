// Stand-in for the Unity engine (left-handed: +z forward, +y up), as far as the game's scripts and a
// scene call it. No simulation: a scene's code hands contacts in as messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics.Vector3;
using Q = System.Numerics.Quaternion;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> objects = new();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new();
		static readonly HashSet<MonoBehaviour> started = new();
		internal static double clock;

		public static void RunFrame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			foreach (var go in objects.ToArray())
				foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
					if (go.activeSelf && !go.destroyed && b.enabled)
					{
						if (started.Add(b))
							Call(b, "Start");
						Call(b, "Update");
					}
			foreach (var r in routines.ToArray())
			{
				var wait = r.routine.Current as WaitForSeconds;
				if (r.owner?.gameObject.destroyed == true || (wait == null || clock >= wait.until) && !r.routine.MoveNext())
					routines.Remove(r);
			}
			foreach (var body in objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null))
				body.transform.position += body.velocity * Time.deltaTime;
			Input.touches.Clear();
			Input.keysDown.Clear();
			Input.mouseButtonsDown.Clear();
		}

		internal static void Call(Component target, string method, object value = null)
		{
			var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var from = (GameObject)original;
			var copy = new GameObject(from.name) { tag = from.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// The copy is always active and its components are shallow copies, unlike Unity, where
			// the clone keeps the original's active state.
			foreach (var c in from.components)
				copy.Attach((Component)c.MemberwiseClone());
			return copy;
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			if (t > 0f)
				Engine.routines.Add((null, DestroyAfter(new WaitForSeconds(t), obj)));
			else
			{
				// Destruction is immediate and only OnDisable is sent, unlike Unity, which
				// finishes destroying after the current frame's updates and also sends OnDestroy;
				// a destroyed component also stays on its object and keeps getting Update here.
				obj.destroyed = true;
				Engine.objects.Remove(obj as GameObject);
				if (obj is GameObject go && go.activeSelf)
					go.SendMessage("OnDisable");
			}
		}

		static IEnumerator DestroyAfter(WaitForSeconds wait, Object obj)
		{
			yield return wait;
			Destroy(obj);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform = new Transform();
		internal readonly List<Component> components = new();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		/// <summary>
		/// This only flips the flag and sends no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public Collider collider => GetComponent<Collider>();

		public void SendMessage(string methodName, object value = null)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToArray())
				Engine.Call(b, methodName, value);
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			// This stub never calls Awake, unlike Unity, which calls it before OnEnable.
			if (activeSelf && c is MonoBehaviour)
				Engine.Call(c, "OnEnable");
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public new string name => gameObject.name;
		public Collider collider => gameObject.collider;
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.routines.Add((this, routine));
		}
	}

	// Counts scaled time, so it never ends while Time.timeScale is 0.
	public class WaitForSeconds
	{
		internal readonly double until;
		public WaitForSeconds(float seconds) { until = Engine.clock + seconds; }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
	}

	public struct Touch { public Vector2 position; public TouchPhase phase; }

	public enum TouchPhase { Began, Stationary }

	public enum KeyCode { Escape }

	// Set by a scene's code for the coming frame; presses are cleared after it.
	public static class Input
	{
		public static readonly List<Touch> touches = new();
		public static readonly List<KeyCode> keysDown = new();
		public static readonly List<int> mouseButtonsDown = new();
		public static Vector3 mousePosition, acceleration;
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetMouseButtonDown(int button) => mouseButtonsDown.Contains(button);
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public readonly List<AudioClip> played = new();
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => played.Add(clip);
	}

	public struct Color { public static Color red => default; }

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new();
		/// <summary>
		/// Values live only in memory for this process, unlike Unity, which keeps them between
		/// runs.
		/// </summary>
		public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public static class Application
	{
		public static string loadedLevelName { get; private set; }

		// Unloads the old scene.
		public static void LoadLevel(string name)
		{
			// No objects of the named scene are created and only the name is recorded, unlike
			// Unity, which loads that scene's contents.
			loadedLevelName = name;
			foreach (var o in Engine.objects.ToArray())
				Object.Destroy(o);
			Engine.routines.Clear();
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static implicit operator N(Vector3 v) => new N(v.x, v.y, v.z);
		public static implicit operator Vector3(N v) => new Vector3(v.X, v.Y, v.Z);
		public static Vector3 zero => N.Zero;
		public static Vector3 forward => N.UnitZ;
		public float magnitude => ((N)this).Length();
		public Vector3 normalized => N.Normalize(this);
		public static Vector3 operator +(Vector3 a, Vector3 b) => (N)a + (N)b;
		public static Vector3 operator -(Vector3 a, Vector3 b) => (N)a - (N)b;
		public static Vector3 operator *(Vector3 a, float f) => (N)a * f;
		public static float Distance(Vector3 a, Vector3 b) => N.Distance(a, b);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			return d.magnitude <= maxDistanceDelta ? target : current + d.normalized * maxDistanceDelta;
		}

		// Turns by at most maxRadiansDelta; the length moves by at most maxMagnitudeDelta.
		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
		{
			N from = current.normalized, to = target.normalized;
			float angle = MathF.Acos(Math.Clamp(N.Dot(from, to), -1f, 1f));
			N turned = angle <= maxRadiansDelta ? to : (from * MathF.Sin(angle - maxRadiansDelta) + to * MathF.Sin(maxRadiansDelta)) / MathF.Sin(angle);
			return turned * (current.magnitude + Math.Clamp(target.magnitude - current.magnitude, -maxMagnitudeDelta, maxMagnitudeDelta));
		}
	}

	public struct Quaternion
	{
		Q q;
		public static Quaternion identity => new Quaternion { q = Q.Identity };
		public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Transform(point, rotation.q);

		// CreateWorld points -z along its forward, so it gets the opposite.
		public static Quaternion LookRotation(Vector3 forward)
		{
			return new Quaternion { q = Q.CreateFromRotationMatrix(System.Numerics.Matrix4x4.CreateWorld(N.Zero, -(N)forward, N.UnitY)) };
		}
	}

	// No parents and no scale.
	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public Vector3 TransformPoint(Vector3 point) => position + rotation * point;
	}

	public struct Ray { public Vector3 origin, direction; }

	public class Camera : Behaviour
	{
		// A pixel is a unit: from the camera moved x right and y up, along its forward.
		public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = transform.TransformPoint(new Vector3(position.x, position.y, 0f)), direction = transform.forward };
	}

	// A unit box centred on its object.
	public class Collider : Component { }

	public class Collision { public Collider collider; }

	public struct RaycastHit { public Collider collider; }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = default;
			float nearest = float.MaxValue;
			foreach (var go in Engine.objects)
			{
				var c = go.collider;
				if (c == null || !go.activeSelf)
					continue;
				N half = new N(0.5f), o = ray.origin, d = ray.direction, p = go.transform.position;
				N a = (p - half - o) / d, b = (p + half - o) / d, near = N.Min(a, b), far = N.Max(a, b);
				float enter = Math.Max(Math.Max(near.X, near.Y), near.Z), exit = Math.Min(Math.Min(far.X, far.Y), far.Z);
				if (enter <= exit && exit >= 0f && enter < nearest)
				{
					nearest = enter;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}

		public static void IgnoreCollision(Collider a, Collider b) { }
	}
}
