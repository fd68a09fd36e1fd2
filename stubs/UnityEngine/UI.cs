// Stand-in for Unity's UI package (UnityEngine.UI) and its events (UnityEngine.Events): the
// controls keep their values and call their listeners; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public delegate void UnityAction<T0> (T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction> ();

		public void AddListener (UnityAction call) => calls.Add (call);

		public void Invoke ()
		{
			foreach (var call in calls.ToArray ())
				call ();
		}
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>> ();

		public void AddListener (UnityAction<T0> call) => calls.Add (call);

		public void Invoke (T0 arg0)
		{
			foreach (var call in calls.ToArray ())
				call (arg0);
		}
	}
}

namespace UnityEngine.EventSystems
{
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Button : Component
	{
		public bool interactable { get; set; } = true;
		public UnityEvent onClick { get; } = new UnityEvent ();
	}

	public class Toggle : Component
	{
		bool on;

		public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool> ();

		// A new value calls the listeners.
		public bool isOn {
			get => on;
			set {
				if (on == value)
					return;
				on = value;
				onValueChanged.Invoke (value);
			}
		}
	}

	public class Text : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = new Color (0.196f, 0.196f, 0.196f);
	}

	public class Image : Component
	{
		public Sprite sprite { get; set; }
	}

	public class Scrollbar : Component
	{
		/// <summary>
		/// The value is stored as given, unlike Unity's Scrollbar, which clamps it to 0 to 1 and
		/// calls its onValueChanged listeners.
		/// </summary>
		public float value { get; set; }
	}

	public class ScrollRect : Component
	{
		public Vector2 velocity { get; set; }
	}
}
