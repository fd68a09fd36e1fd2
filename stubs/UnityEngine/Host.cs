// Stand-in for the Unity engine's player loop and its one loaded scene. A host program (the
// example, the tests) builds the scene's objects in code, then calls Step or Run to drive frames.
// Own code, written from what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		public const float deltaTime = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly List<(Object obj, double due)> delayed = new List<(Object, double)> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal static double now;
		static int frame;

		// Empties the scene and clears time and input; saved PlayerPrefs stay, as on a phone.
		public static void Reset ()
		{
			foreach (var go in objects)
				go.destroyed = true;
			objects.Clear ();
			scripts.Clear ();
			coroutines.Clear ();
			delayed.Clear ();
			now = 0;
			frame = 0;
			Input.touches = new Touch[0];
			Input.acceleration = Vector3.zero;
		}

		// Runs frames for the given seconds of game time.
		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds / deltaTime); i++)
				Step ();
		}

		// One frame: Awake and Start of what was added since the last frame, FixedUpdate, Update,
		// coroutines, animations, LateUpdate, then time moves on and due Destroys happen.
		public static void Step ()
		{
			frame++;
			var added = scripts.Where (s => !s.started && s.gameObject.activeInHierarchy).ToList ();
			foreach (var s in added.Where (s => !s.awoken)) {
				s.awoken = true;
				Call (s, "Awake");
			}
			foreach (var s in added.Where (s => s && s.gameObject.activeInHierarchy)) {
				s.started = true;
				Call (s, "Start");
			}
			Each ("FixedUpdate");
			Each ("Update");
			foreach (var c in coroutines.ToList ()) {
				if (!c.owner || !c.owner.gameObject.activeInHierarchy)
					c.done = true;
				else if (!c.done && frame >= c.readyFrame && now + 1e-6 >= c.due)
					Advance (c);
			}
			coroutines.RemoveAll (c => c.done);
			foreach (var a in objects.Where (go => go.activeInHierarchy).SelectMany (go => go.components.OfType<Animation> ()).ToList ())
				a.Advance (deltaTime);
			Each ("LateUpdate");
			Input.touches = new Touch[0];
			now += deltaTime;
			foreach (var d in delayed.Where (d => now + 1e-6 >= d.due).ToList ()) {
				delayed.Remove (d);
				Destroy (d.obj);
			}
		}

		static void Each (string message)
		{
			foreach (var s in scripts.Where (s => s.started).ToList ())
				if (s && s.gameObject.activeInHierarchy)
					Call (s, message);
		}

		// Calls a method without parameters, of any access, that the script's class declares.
		internal static bool Call (MonoBehaviour script, string name)
		{
			var key = (script.GetType (), name);
			if (!methods.TryGetValue (key, out var method)) {
				for (var t = key.Item1; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod (name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				methods [key] = method;
			}
			if (method == null)
				return false;
			try {
				method.Invoke (script, null);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
			return true;
		}

		// Runs the routine up to its first yield at once; null waits a frame, WaitForSeconds its time.
		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			Advance (c);
			if (!c.done)
				coroutines.Add (c);
			return c;
		}

		static void Advance (Coroutine c)
		{
			if (!c.routine.MoveNext ()) {
				c.done = true;
				return;
			}
			c.readyFrame = frame + 1;
			c.due = c.routine.Current is WaitForSeconds w ? now + w.seconds : 0;
		}

		internal static void Destroy (Object obj)
		{
			if (!obj)
				return;
			obj.destroyed = true;
			if (obj is GameObject go) {
				objects.Remove (go);
				go.transform.parent?.children.Remove (go.transform);
				foreach (var c in go.components)
					c.destroyed = true;
				scripts.RemoveAll (s => s.destroyed);
				foreach (var child in go.transform.children.ToList ())
					Destroy (child.gameObject);
			} else if (obj is Component comp)
				comp.gameObject.components.Remove (comp);
		}

		internal static void DestroyLater (Object obj, float t)
		{
			delayed.Add ((obj, now + t));
		}

		// Copies the object, its children and their components, named "...(Clone)" and active; its
		// scripts get Awake and Start on the next frame.
		internal static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var copies = new Dictionary<Object, Object> ();
			var copy = Copy (source, null, copies);
			foreach (var pair in copies.Where (p => p.Key is Component && !(p.Key is Transform)).ToList ())
				CopyFields ((Component)pair.Key, (Component)pair.Value, copies);
			copy.name = source.name + "(Clone)";
			copy.SetActive (true);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)copies [original];
		}

		static GameObject Copy (GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject (source.name) { tag = source.tag };
			copy.SetActive (source.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copies [source] = copy;
			copies [source.transform] = copy.transform;
			foreach (var c in source.components.Where (c => !(c is Transform))) {
				var d = (Component)Activator.CreateInstance (c.GetType (), true);
				copy.Attach (d);
				copies [c] = d;
			}
			foreach (var child in source.transform.children)
				Copy (child.gameObject, copy.transform, copies);
			return copy;
		}

		// Scripts get their serialized fields copied, engine components all of theirs; a reference
		// into the copied hierarchy points at its copy.
		static void CopyFields (Component source, Component copy, Dictionary<Object, Object> copies)
		{
			for (var t = source.GetType (); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields (BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (source is MonoBehaviour && !Serialized (f))
						continue;
					object value = f.GetValue (source);
					if (value is Object o && copies.TryGetValue (o, out var mapped))
						value = mapped;
					f.SetValue (copy, value);
				}
			copy.Copied ();
		}

		static bool Serialized (FieldInfo f)
		{
			return f.IsPublic && !f.IsDefined (typeof(NonSerializedAttribute), false);
		}

		// As Unity's serializer does for a new component: null strings, arrays and serializable
		// plain classes among its serialized fields are made empty or new.
		internal static void FillFields (object target)
		{
			if (target is Component && !(target is MonoBehaviour))
				return;
			foreach (var f in target.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public).Where (Serialized)) {
				Type t = f.FieldType;
				if (f.GetValue (target) != null)
					continue;
				if (t == typeof(string))
					f.SetValue (target, "");
				else if (t.IsArray)
					f.SetValue (target, Array.CreateInstance (t.GetElementType (), 0));
				else if (t.IsClass && t.IsDefined (typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom (t) && t.GetConstructor (Type.EmptyTypes) != null) {
					object value = Activator.CreateInstance (t);
					FillFields (value);
					f.SetValue (target, value);
				}
			}
		}
	}
}
