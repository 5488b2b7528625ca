// Stand-in for the Unity engine's frame loop and 2D physics (UnityEngine): what the host needs to run the game's
// scripts. No joints, no bounce, no drawing: a dynamic body falls and moves by its velocity, and stops where it
// first touches a body that is not dynamic.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static List<Object> doomed = new List<Object> ();
		static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)> ();

		/// <summary>A new scene: the old objects are gone and the engine's state is as at launch.</summary>
		public static void Reset ()
		{
			objects.ForEach (o => o.destroyed = true);
			objects.Clear ();
			invokes.Clear ();
			doomed.Clear ();
			contacts.Clear ();
			Time.time = 0;
			Time.timeScale = 1;
			Physics2D.gravity = new Vector2 (0, -9.81f);
			Random.rng = new System.Random (0);
			PlayerPrefs.ints.Clear ();
			AudioListener.volume = 1;
			Social.reported.Clear ();
		}

		/// <summary>A prefab is a template: it leaves the scene and never runs Start or Update.</summary>
		public static GameObject Prefab (GameObject go)
		{
			foreach (Transform t in go.transform.GetComponentsInChildren<Transform> (true))
				objects.Remove (t.gameObject);
			return go;
		}

		/// <summary>One frame of dt seconds: Start, Update, due Invokes, then physics.</summary>
		public static void Frame (float dt, bool tap = false)
		{
			Input.tap = tap;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			objects.RemoveAll (o => o.dead);
			foreach (MonoBehaviour b in Scripts ())
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					Send (b, "Start");
				}
			foreach (MonoBehaviour b in Scripts ())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy)
					Send (b, "Update");
			foreach (var i in invokes.Where (i => i.time <= Time.time).ToList ()) {
				invokes.Remove (i);
				if (i.target)
					Send (i.target, i.method);
			}
			// Physics steps once a frame by the frame's scaled time, whereas Unity steps it on a
			// fixed timestep, zero or more times a frame.
			Physics (Time.deltaTime);
			foreach (Object o in doomed) {
				o.destroyed = true;
				if (o is GameObject go) {
					go.transform.SetParent (null);
					foreach (Transform t in go.transform.GetComponentsInChildren<Transform> (true))
						t.gameObject.destroyed = true;
				}
			}
			doomed.Clear ();
			Input.tap = false;
		}

		static List<MonoBehaviour> Scripts () => objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();

		static void Send (MonoBehaviour b, string method, params object[] args)
		{
			Type[] types = args.Select (a => a.GetType ()).ToArray ();
			// Only a method whose parameters match the argument types is found, so a parameterless
			// OnCollisionEnter2D is never called here, though Unity calls that form too.
			b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, types)?.Invoke (b, args);
		}

		static void Physics (float dt)
		{
			List<BoxCollider2D> colliders = objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<BoxCollider2D> ())
				.Where (c => c != null && (c.body == null || c.body.simulated)).ToList ();
			List<Rigidbody2D> moving = objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Rigidbody2D> ())
				.Where (b => b != null && b.simulated && b.bodyType == RigidbodyType2D.Dynamic).ToList ();
			var from = moving.Select (b => b.transform.position).ToList ();
			var to = new List<Vector3> ();
			foreach (Rigidbody2D b in moving) {
				b.velocity = (Vector3)b.velocity + (Vector3)Physics2D.gravity * dt;
				to.Add (b.transform.position + (Vector3)b.velocity * dt);
			}
			for (int i = 0; i < moving.Count; i++) {
				moving [i].transform.position = to [i];
				moving [i].transform.rotation = moving [i].transform.rotation * Quaternion.Euler (0, 0, moving [i].angularVelocity * dt);
			}
			var touching = new HashSet<(BoxCollider2D, BoxCollider2D)> ();
			var hits = new List<(BoxCollider2D, BoxCollider2D, Vector2)> ();
			for (int i = 0; i < moving.Count; i++) {
				BoxCollider2D mine = moving [i].GetComponent<BoxCollider2D> ();
				if (mine == null)
					continue;
				BoxCollider2D blocker = null;
				foreach (BoxCollider2D other in colliders.Where (c => c != mine && c.Overlaps (mine))) {
					bool dynamic = other.body != null && other.body.bodyType == RigidbodyType2D.Dynamic;
					blocker = dynamic ? blocker : other;
					if (touching.Contains ((other, mine)) || !touching.Add ((mine, other)) || contacts.Contains ((mine, other)) || contacts.Contains ((other, mine)))
						continue;
					Vector3 v = (Vector3)(other.body == null ? new Vector2 () : other.body.velocity) - moving [i].velocity;
					hits.Add ((mine, other, v));
				}
				if (blocker != null) {
					// Back to where it was, or onto the blocker's top when it came down from above.
					Vector3 p = from [i];
					float top = blocker.transform.position.y + (blocker.size.y + mine.size.y) / 2;
					p.y = p.y >= top - 0.001f ? top : p.y;
					moving [i].transform.position = p;
					moving [i].velocity = new Vector2 ();
					moving [i].angularVelocity = 0;
				}
			}
			contacts = touching;
			foreach (var (a, b, v) in hits) {
				foreach (MonoBehaviour s in a.gameObject.components.OfType<MonoBehaviour> ().ToList ())
					Send (s, "OnCollisionEnter2D", new Collision2D { transform = b.transform, relativeVelocity = v });
				foreach (MonoBehaviour s in b.gameObject.components.OfType<MonoBehaviour> ().ToList ())
					Send (s, "OnCollisionEnter2D", new Collision2D { transform = a.transform, relativeVelocity = v });
			}
		}

		/// <summary>Instantiate: a copy of the object with its children and components, whose fields that pointed
		/// inside the original point at the copy's own parts.</summary>
		internal static GameObject Clone (GameObject original)
		{
			var map = new Dictionary<Object, Object> ();
			GameObject copy = Copy (original, null, map);
			foreach (Component c in map.Values.OfType<Component> ())
				for (Type t = c.GetType (); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue (c) is Object o && map.TryGetValue (o, out Object mine))
							f.SetValue (c, mine);
			return copy;
		}

		static GameObject Copy (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = (GameObject)source.Copy ();
			map [source] = go;
			objects.Add (go);
			go.components = source.components.Select (c => {
				var mine = (Component)c.Copy ();
				map [c] = mine;
				mine.gameObject = go;
				return mine;
			}).ToList ();
			go.transform = (Transform)map [source.transform];
			go.transform.children = source.transform.children.Select (c => Copy (c.gameObject, go.transform, map).transform).ToList ();
			if (parent == null)
				go.transform.SetParent (null);
			return go;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		internal static float time;
	}

	public static class Input
	{
		internal static bool tap;
		/// <summary>
		/// True only for button 0, in a frame the host runs with its tap flag set; Unity reads the
		/// real mouse.
		/// </summary>
		public static bool GetMouseButtonDown (int button) => button == 0 && tap;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2 (0, -9.81f);
	}

	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	public enum RigidbodyInterpolation2D { None, Interpolate }

	public class Rigidbody2D : Component
	{
		public RigidbodyType2D bodyType;
		public bool simulated = true;
		public Vector2 velocity;
		public float angularVelocity;
		public float mass = 1;
		public RigidbodyInterpolation2D interpolation;
		public float rotation => transform.rotation.eulerAngles.z;

		public bool isKinematic {
			get => bodyType == RigidbodyType2D.Kinematic;
			set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
		}

		/// <summary>A force over one physics step of 0.02 s.</summary>
		public void AddForce (Vector2 force) => velocity = (Vector3)velocity + (Vector3)force * (0.02f / mass);
		/// <summary>
		/// The position changes at once; Unity moves the body there during the next physics step.
		/// </summary>
		public void MovePosition (Vector2 p) => transform.position = new Vector3 (p.x, p.y, transform.position.z);
		public void MoveRotation (float angle) => transform.rotation = Quaternion.Euler (0, 0, angle);
	}

	/// <summary>An axis-aligned box of size around its object's position.</summary>
	public class BoxCollider2D : Component
	{
		public Vector2 size = new Vector2 (1, 1);
		internal Rigidbody2D body => GetComponent<Rigidbody2D> ();

		internal bool Overlaps (BoxCollider2D o)
		{
			Vector3 d = transform.position - o.transform.position;
			return Math.Abs (d.x) < (size.x + o.size.x) / 2 && Math.Abs (d.y) < (size.y + o.size.y) / 2;
		}
	}

	public class Collision2D
	{
		public Transform transform;
		public Vector2 relativeVelocity;
	}
}
