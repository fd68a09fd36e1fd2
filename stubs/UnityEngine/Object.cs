// Stand-in for the Unity engine (UnityEngine): the object model the scripts are written against
// (Object, GameObject, Component, Transform, MonoBehaviour, coroutines). Own code, written from
// what the scripts call; Host.cs holds the one scene and steps its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// As in Unity, a destroyed object tests false and equals null.
		public static implicit operator bool (Object o)
		{
			return !(o is null) && !o.destroyed;
		}

		public static bool operator == (Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object other)
		{
			return other is Object o ? this == o : other == null && !this;
		}

		public override int GetHashCode ()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this);
		}

		public static void Destroy (Object obj)
		{
			Host.Destroy (obj);
		}

		public static void Destroy (Object obj, float t)
		{
			Host.DestroyLater (obj, t);
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Host.Instantiate (original, position, rotation);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();

		public Transform transform { get; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public GameObject gameObject => this;

		public GameObject (string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform ();
			Attach (transform);
			Host.objects.Add (this);
		}

		public void SetActive (bool value)
		{
			// Only the flag changes here. Unity's SetActive also runs OnEnable or OnDisable on the
			// object's scripts, and Awake on a first activation.
			activeSelf = value;
		}

		internal void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			if (c is MonoBehaviour m)
				Host.scripts.Add (m);
		}

		public T AddComponent<T> () where T : Component
		{
			var c = (T)Activator.CreateInstance (typeof(T), true);
			Host.FillFields (c);
			Attach (c);
			return c;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponentsInChildren<T> ()
		{
			var found = new List<T> (components.OfType<T> ());
			foreach (var child in transform.children)
				if (child.gameObject.activeSelf)
					found.AddRange (child.gameObject.GetComponentsInChildren<T> ());
			return found.ToArray ();
		}

		public void SendMessage (string methodName)
		{
			bool received = false;
			foreach (var script in components.OfType<MonoBehaviour> ().ToList ())
				received |= Host.Call (script, methodName);
			if (!received)
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
		}

		// "a/b/c" finds the active object named c whose parent is b, whose parent is a.
		public static GameObject Find (string name)
		{
			string[] path = name.Split ('/');
			foreach (var go in Host.objects) {
				if (go.name != path [path.Length - 1] || !go.activeInHierarchy)
					continue;
				Transform up = go.transform.parent;
				int i = path.Length - 2;
				for (; i >= 0 && up != null && up.name == path [i]; i--)
					up = up.parent;
				if (i < 0)
					return go;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			// Any tag is accepted here, and one no object carries gives null, unlike Unity, which
			// throws for a tag not defined in the project.
			return Host.objects.FirstOrDefault (go => go.tag == tag && go.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponentsInChildren<T> ()
		{
			return gameObject.GetComponentsInChildren<T> ();
		}

		public void SendMessage (string methodName)
		{
			gameObject.SendMessage (methodName);
		}

		// Called on a copy made by Instantiate once its fields are copied, to unshare what it owns.
		internal virtual void Copied ()
		{
		}
	}

	// World values are the parent's position plus the local one and the parent's rotation times
	// the local one; there is no scale.
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		// Setting the parent keeps the world position and rotation, as in Unity.
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			// Unlike Unity, the local position is not turned by the parent's rotation, so rotating
			// a parent never moves its children here.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Host.StartCoroutine (this, routine);
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int readyFrame;
		internal double due;
		internal bool done;
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public readonly string header;

		public HeaderAttribute (string header)
		{
			this.header = header;
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
