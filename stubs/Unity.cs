// A plain stand-in for the Unity engine, not the engine: only the members that the game's scripts
// call, and what lets the example and the tests run their frames as Unity runs them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// The stand-in's own state and frame loop: the scene, the prefabs, the build scenes, the held
	/// keys and the heard spectrum.
	/// </summary>
	public static class Engine {
		public static int frame;
		internal static int loadFrame;
		public static List<GameObject> scene;
		public static Dictionary<string, GameObject> prefabs;
		public static List<Action> buildScenes;
		public static HashSet<string> held;
		public static float[] spectrum;
		public static bool quit;
		internal static HashSet<string> heldBefore;
		internal static List<GameObject> dying;
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching;

		static Engine () {
			Reset ();
		}

		public static void Reset () {
			frame = 0;
			scene = new List<GameObject> ();
			prefabs = new Dictionary<string, GameObject> (StringComparer.OrdinalIgnoreCase);
			buildScenes = new List<Action> ();
			held = new HashSet<string> ();
			heldBefore = new HashSet<string> ();
			spectrum = new float[0];
			quit = false;
			dying = new List<GameObject> ();
			touching = new HashSet<(BoxCollider2D, BoxCollider2D)> ();
		}

		internal static void Load (int index) {
			scene.Clear ();
			dying.Clear ();
			touching.Clear ();
			loadFrame = frame;
			buildScenes[index] ();
		}

		/// <summary>
		/// One fixed step: Start where due, FixedUpdate, physics, Update, the due InvokeRepeating
		/// calls, OnBecameInvisible, then the objects given to Destroy go.
		/// </summary>
		public static void Step () {
			Tell ("Start");
			Tell ("FixedUpdate");
			Physics ();
			Tell ("Update");
			foreach (MonoBehaviour b in Behaviours ()) {
				foreach (var i in b.invokes?.ToList () ?? new()) {
					if (i.Value.next <= Time.time) {
						b.invokes[i.Key] = (i.Value.next + i.Value.rate, i.Value.rate);
						b.Send (i.Key);
					}
				}
			}
			foreach (GameObject g in scene.ToList ()) {
				// The camera: orthographic, at the origin, 18 x 10 units in view.
				bool inView = Mathf.Abs (g.transform.position.x) <= 9 && Mathf.Abs (g.transform.position.y) <= 5;
				if (g.seen && !inView) {
					g.SendMessage ("OnBecameInvisible");
				}
				g.seen = inView;
			}
			scene.RemoveAll (dying.Contains);
			dying.Clear ();
			heldBefore = new HashSet<string> (held);
			frame++;
		}

		static IEnumerable<MonoBehaviour> Behaviours () {
			return scene.ToList ().SelectMany (g => g.components.OfType<MonoBehaviour> ());
		}

		static void Tell (string message) {
			foreach (GameObject g in scene.ToList ()) {
				g.SendMessage (message);
			}
		}

		static void Physics () {
			foreach (Rigidbody2D r in scene.SelectMany (g => g.components.OfType<Rigidbody2D> ())) {
				// Unlike Unity, where a Rigidbody2D falls under gravity and slows with drag by
				// default, this stub has neither. A body moves only by its own velocity and the
				// forces added that step.
				r.velocity = new Vector2 (r.velocity.x + r.force.x / r.mass * Time.deltaTime, r.velocity.y + r.force.y / r.mass * Time.deltaTime);
				r.force = new Vector2 (0, 0);
				Vector3 p = r.transform.position;
				r.transform.position = new Vector3 (p.x + r.velocity.x * Time.deltaTime, p.y + r.velocity.y * Time.deltaTime, p.z);
			}
			List<BoxCollider2D> boxes = scene.SelectMany (g => g.components.OfType<BoxCollider2D> ()).ToList ();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)> ();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider2D a = boxes[i], b = boxes[j];
					Vector3 pa = a.transform.position, pb = b.transform.position;
					// Any two overlapping boxes on different objects trigger here, with no
					// rigidbody or isTrigger needed as Unity requires. Each box is also centred on
					// its transform with its size as given, with no offset or scale.
					if (a.gameObject != b.gameObject && Mathf.Abs (pa.x - pb.x) < (a.size.x + b.size.x) / 2 && Mathf.Abs (pa.y - pb.y) < (a.size.y + b.size.y) / 2) {
						now.Add ((a, b));
					}
				}
			}
			foreach (var (a, b) in now) {
				if (!touching.Contains ((a, b))) {
					Trigger ("OnTriggerEnter2D", a, b);
				}
				Trigger ("OnTriggerStay2D", a, b);
			}
			foreach (var (a, b) in touching) {
				if (!now.Contains ((a, b)) && scene.Contains (a.gameObject) && scene.Contains (b.gameObject)) {
					Trigger ("OnTriggerExit2D", a, b);
				}
			}
			touching = now;
		}

		static void Trigger (string message, BoxCollider2D a, BoxCollider2D b) {
			a.gameObject.SendMessage (message, b);
			b.gameObject.SendMessage (message, a);
		}
	}

	public class Object {
		public string name;

		public static void Destroy (Object obj) {
			// Only GameObjects can be destroyed in this stub. A component passed here throws on
			// the cast, whereas Unity removes just that component.
			Engine.dying.Add ((GameObject) obj);
		}

		/// <summary>
		/// The rotation is ignored in this stub.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject prefab = (GameObject) original;
			GameObject copy = new GameObject (prefab.name + "(Clone)");
			copy.tag = prefab.tag;
			copy.transform.position = position;
			foreach (Component c in prefab.components) {
				copy.components.Add (c.CopyTo (copy));
			}
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool seen;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.scene.Add (this);
		}

		public static GameObject CreatePrimitive (PrimitiveType type) {
			return new GameObject (type.ToString ());
		}

		public static GameObject Find (string name) {
			return Engine.scene.FirstOrDefault (g => g.name == name);
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public void SendMessage (string message, params object[] args) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToList ()) {
				b.Send (message, args);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		internal Component CopyTo (GameObject owner) {
			Component c = (Component) MemberwiseClone ();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		bool started;
		internal Dictionary<string, (float next, float rate)> invokes;

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			(invokes ??= new Dictionary<string, (float, float)> ())[methodName] = (Time.time + time, repeatRate);
		}

		/// <summary>Calls a message by name, private ones too, with Start once before the first.</summary>
		internal void Send (string message, params object[] args) {
			// In this stub any message, not only Update, first runs Start once. Unity's
			// SendMessage never calls Start.
			if (!started) {
				started = true;
				Call ("Start");
			}
			if (message != "Start") {
				Call (message, args);
			}
		}

		void Call (string message, params object[] args) {
			GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);
		}
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion ();
	}

	public static class Mathf {
		public static float Sqrt (float f) => (float) Math.Sqrt (f);
		public static float Abs (float f) => Math.Abs (f);
	}

	public static class Time {
		public static float time => Engine.frame * deltaTime;
		/// <summary>
		/// The step length is fixed at 0.02 s. In Unity, deltaTime varies from frame to frame.
		/// </summary>
		public static float deltaTime => 0.02f;
		public static float timeSinceLevelLoad => (Engine.frame - Engine.loadFrame) * deltaTime;
	}

	public enum KeyCode { LeftArrow, DownArrow, RightArrow }

	public static class Input {
		public static bool anyKeyDown => Engine.held.Any (k => !Engine.heldBefore.Contains (k));

		public static bool GetKey (string name) => Engine.held.Contains (name);

		public static bool GetKey (KeyCode key) => GetKey (key.ToString ().Replace ("Arrow", "").ToLower ());
	}

	/// <summary>Keeps its bools; a change prints time, object, parameter and value.</summary>
	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public bool GetBool (string name) => bools.GetValueOrDefault (name);

		public void SetBool (string name, bool value) {
			if (GetBool (name) != value) {
				Console.WriteLine ($"{Time.time:0.00} {gameObject.name} {name} {value}");
			}
			bools[name] = value;
		}
	}

	public class Rigidbody2D : Component {
		public float mass = 1;
		public Vector2 velocity;
		internal Vector2 force;

		public void AddForce (Vector2 force) {
			this.force = new Vector2 (this.force.x + force.x, this.force.y + force.y);
		}
	}

	public class Collider2D : Behaviour {
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1, 1);
	}

	public static class Resources {
		public static Object Load (string path) => Engine.prefabs.GetValueOrDefault (path);
	}

	public static class Application {
		public static void Quit () => Engine.quit = true;
		/// <summary>
		/// The old scene is cleared and the new one is built within this call. In Unity, the load
		/// completes only in a later frame.
		/// </summary>
		public static void LoadLevel (int index) => Engine.Load (index);
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	public enum FFTWindow { Rectangular }

	public enum PrimitiveType { Sphere }

	public class AudioListener : Behaviour {
		/// <summary>Fills samples with what the listener hears: Engine.spectrum, silence past its end.</summary>
		public static void GetSpectrumData (float[] samples, int channel, FFTWindow window) {
			Array.Clear (samples);
			Array.Copy (Engine.spectrum, samples, Math.Min (samples.Length, Engine.spectrum.Length));
		}
	}
}
