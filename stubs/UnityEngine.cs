// Stand-in for the Unity engine, which can't be had here: the members the scripts call, a player loop
// and small box physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3 (a.x * f, a.y * f, a.z * f);
		public override string ToString () => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}
	public struct Quaternion { public static Quaternion identity; }

	public class Object {
		public string name;
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject (original.name) { tag = original.tag };
			copy.components = original.components.Select (c => { var k = (Component) c.MemberwiseClone (); k.gameObject = copy; return k; }).ToList ();
			copy.transform = copy.GetComponent<Transform> ();
			copy.transform.position = position;
			return copy;
		}
		public static void Destroy (GameObject obj) => obj.destroyed = true;
		public static T[] FindObjectsOfType<T> () => GameObject.all.Where (g => g.live).SelectMany (g => g.components.OfType<T> ()).ToArray ();
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new ();
		internal List<Component> components = new ();
		internal bool destroyed;
		internal bool live => activeSelf && !destroyed;
		public string tag;
		public bool activeSelf = true;
		public Transform transform;
		public GameObject (string name) { this.name = name; all.Add (this); transform = AddComponent<Transform> (); }
		public void SetActive (bool value) => activeSelf = value;
		public T AddComponent<T> () where T : Component, new () { var c = new T { gameObject = this }; components.Add (c); PlayerLoop.Call (c, "Awake"); return c; }
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public void SendMessage (string name, object value) { foreach (var c in components) PlayerLoop.Call (c, name, value); }
		public static GameObject Find (string name) => all.Find (g => g.name == name && g.live);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}
	public class Transform : Component { public Vector3 position, localScale = new Vector3 (1, 1, 1); }
	public class MonoBehaviour : Component {
		public void Invoke (string methodName, float time) => PlayerLoop.invokes.Add ((this, methodName, Time.time + time));
	}
	public class Rigidbody : Component {
		public Vector3 velocity;
		public float drag;
		public void AddForce (float x, float y, float z) => velocity += new Vector3 (x, y, z) * Time.deltaTime;
	}
	public class BoxCollider : Component { }
	public class ParticleSystem : Component {
		public bool isPlaying;
		public void Play () => isPlaying = true;
	}
	public class Collision { public GameObject gameObject; }
	public class Sprite : Object { }
	public static class Time { public static float timeScale = 1, deltaTime, time; }
	public static class Application { public static int targetFrameRate; }
	public static class Screen { public static int sleepTimeout; }
	public static class SleepTimeout { public const int NeverSleep = -1; }
	public static class Input { public static Vector3 acceleration; }
	public static class Debug { public static void Log (object message) => Console.WriteLine (message); }
	public static class Random {
		/// <summary>
		/// Seeded with 1, so every run draws the same sequence, unlike Unity, whose random state
		/// differs between runs.
		/// </summary>
		static System.Random random = new (1);
		public static int Range (int min, int max) => random.Next (min, max);
	}

	// Not Unity's: plays one frame.
	public static class PlayerLoop {
		internal static List<(MonoBehaviour behaviour, string name, float time)> invokes = new ();
		static HashSet<MonoBehaviour> started = new ();

		internal static void Call (object target, string name, params object[] args) => target.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (target, args);

		static void Send (string name) { foreach (var b in Object.FindObjectsOfType<MonoBehaviour> ()) Call (b, name); }

		static bool Near (float a, float b, float size) => Math.Abs (a - b) < size / 2;

		/// <summary>
		/// Unlike Unity, where FixedUpdate runs on its own fixed step zero or more times a frame,
		/// here each frame lasts timeScale/60 seconds and runs FixedUpdate and physics once, or not
		/// at all at timeScale 0.
		/// </summary>
		public static void Frame ()
		{
			Time.deltaTime = Time.timeScale / 60;
			Time.time += Time.deltaTime;
			foreach (var b in Object.FindObjectsOfType<MonoBehaviour> ())
				if (started.Add (b))
					Call (b, "Start");
			if (Time.timeScale > 0) {
				Send ("FixedUpdate");
				var boxes = Object.FindObjectsOfType<BoxCollider> ();
				foreach (var rb in Object.FindObjectsOfType<Rigidbody> ())
					Move (rb, boxes);
			}
			Send ("Update");
			foreach (var i in invokes.FindAll (due => due.time <= Time.time)) {
				invokes.Remove (i);
				if (i.behaviour.gameObject.live)
					Call (i.behaviour, i.name);
			}
			GameObject.all.RemoveAll (g => g.destroyed);
		}

		static void Move (Rigidbody rb, BoxCollider[] boxes)
		{
			var t = rb.transform;
			var bottom = t.position.y - t.localScale.y / 2;
			rb.velocity = (rb.velocity + new Vector3 (0, -9.81f * Time.deltaTime, 0)) * (1 - rb.drag * Time.deltaTime);
			t.position += rb.velocity * Time.deltaTime;
			foreach (var box in boxes) {
				Vector3 p = t.position, q = box.transform.position, s = t.localScale, r = box.transform.localScale;
				if (box.gameObject == rb.gameObject || !(Near (p.x, q.x, s.x + r.x) && Near (p.y, q.y, s.y + r.y) && Near (p.z, q.z, s.z + r.z)))
					continue;
				// A body landing from above is set on top without a message, while any other
				// overlap sends OnCollisionEnter again on every frame it lasts; Unity sends it
				// once when a contact begins, landings included.
				if (bottom >= q.y + r.y / 2) {
					t.position.y = q.y + r.y / 2 + s.y / 2;
					rb.velocity.y = 0;
				} else
					rb.gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = box.gameObject });
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text; }
	public class Image : Component { public Sprite sprite; }
	public class Button : Component { }
}

namespace UnityEngine.SceneManagement {
	public struct Scene { public string name; }
	public static class SceneManager {
		public static Dictionary<string, Action> builders = new ();
		static Scene active;
		public static Scene GetActiveScene () => active;
		public static void LoadScene (string name)
		{
			GameObject.all.ForEach (Object.Destroy);
			PlayerLoop.invokes.Clear ();
			active.name = name;
			// The scene is built at once here, while Unity finishes a LoadScene in the next frame.
			builders [name] ();
		}
	}
}
