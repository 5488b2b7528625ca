// Stand-in for Unity's scene objects (UnityEngine): objects, components and the transform tree, with only the
// members the game calls. Nothing is drawn; renderers, animators, particles and sounds record what they are told.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;
		internal virtual bool dead => destroyed;

		/// <summary>
		/// Only this bool conversion treats a destroyed object as gone; == null compares references
		/// here, unlike Unity, whose == also reports a destroyed object as null.
		/// </summary>
		public static implicit operator bool (Object o) => o != null && !o.dead;

		public static T Instantiate<T> (T original) where T : Object => Engine.Clone (original as GameObject) as T;

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject copy = Engine.Clone (original as GameObject);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy as T;
		}

		/// <summary>As in Unity, the object goes at the end of the frame.</summary>
		public static void Destroy (Object o) => Engine.doomed.Add (o);

		internal Object Copy () => (Object)MemberwiseClone ();
	}

	public class ScriptableObject : Object { }

	[AttributeUsage (AttributeTargets.Class)]
	public class CreateAssetMenuAttribute : Attribute { }

	public class Sprite : Object { }

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform { get; internal set; }
		internal List<Component> components = new List<Component> ();
		internal bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf => active;
		internal bool activeInHierarchy => active && !dead && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) => active = value;
		public T GetComponent<T> () where T : class => components.OfType<T> ().FirstOrDefault ();

		/// <summary>For the host that builds the scene.</summary>
		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool dead => destroyed || gameObject.dead;
		public T GetComponent<T> () where T : class => gameObject.GetComponent<T> ();

		/// <summary>Depth first from this object; inactive objects are left out unless asked for.</summary>
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) where T : class
		{
			if (!includeInactive && !gameObject.active) {
				return new T[0];
			}
			return gameObject.components.OfType<T> ()
				.Concat (transform.children.SelectMany (c => c.GetComponentsInChildren<T> (includeInactive))).ToArray ();
		}
	}

	public class Transform : Component
	{
		public Transform parent { get; private set; }
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Vector3 localScale = Vector3.one;

		public Vector3 position {
			// Parents' localScale is ignored here, unlike Unity, whose world position is scaled by
			// the parents' scale.
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : parent.rotation.inverse * (value - parent.position);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : parent.rotation.inverse * value;
		}

		public Vector3 up => rotation * Vector3.up;
		public Transform GetChild (int index) => children [index];
		/// <summary>
		/// Only direct children with exactly this name match; a path with slashes is not followed,
		/// unlike Unity, which walks it down the hierarchy.
		/// </summary>
		public Transform Find (string n) => children.FirstOrDefault (c => c.name == n);
		public Transform FindChild (string n) => Find (n);

		public void SetParent (Transform p)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			parent?.children.Remove (this);
			parent = p;
			p?.children.Add (this);
			position = pos;
			rotation = rot;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Calls methodName once the scaled delay has passed, even while this script is disabled.</summary>
		public void Invoke (string methodName, float time) => Engine.invokes.Add ((this, methodName, Time.time + time));
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public int sortingOrder;
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public float orthographicSize = 5;
		/// <summary>
		/// The first active object with any Camera is taken, whatever its tag, unlike Unity, which
		/// returns the enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null);
	}

	public class Animator : Behaviour
	{
		public readonly List<string> triggers = new List<string> ();
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public void SetTrigger (string name) => triggers.Add (name);
		public void SetBool (string name, bool value) => bools [name] = value;
	}

	public class ParticleSystem : Component
	{
		public int emitted;
		public Color startColor;
		internal bool emitting;
		public void Emit (int count) => emitted += count;
		public EmissionModule emission => new EmissionModule { system = this };

		public struct EmissionModule
		{
			internal ParticleSystem system;
			public bool enabled { get => system.emitting; set => system.emitting = value; }
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public int played;
		public void Play () => played++;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}
}
