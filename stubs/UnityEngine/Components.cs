// Stand-in for the Unity engine's built-in components: Camera, BoxCollider and Physics.Raycast,
// Animation, Animator, AudioSource, ParticleSystem, SpriteRenderer and the assets they hold. Own
// code: nothing is drawn or heard; plays are counted so a caller can see them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Component
	{
		public float orthographicSize { get; set; } = 5;

		// The camera on the first active object tagged "MainCamera".
		public static Camera main => Host.objects.Where (go => go.tag == "MainCamera" && go.activeInHierarchy)
			.Select (go => go.GetComponent<Camera> ()).FirstOrDefault (c => c != null);

		// Screen points are world x and y; the ray runs along +z from the camera's depth.
		public Ray ScreenPointToRay (Vector3 position)
		{
			return new Ray (new Vector3 (position.x, position.y, transform.position.z), new Vector3 (0, 0, 1));
		}
	}

	public struct Ray
	{
		public Vector3 origin { get; }
		public Vector3 direction { get; }

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = new Vector3 (1, 1, 1);
	}

	public static class Physics
	{
		// The nearest (lowest z) active box whose x, y extent holds the ray's x, y.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			BoxCollider nearest = null;
			float nearestZ = 0;
			foreach (var go in Host.objects.Where (go => go.activeInHierarchy))
				foreach (var box in go.components.OfType<BoxCollider> ()) {
					Vector3 c = box.transform.position + box.center;
					if (System.Math.Abs (ray.origin.x - c.x) <= box.size.x / 2 && System.Math.Abs (ray.origin.y - c.y) <= box.size.y / 2
					    && c.z - ray.origin.z <= maxDistance && (nearest == null || c.z < nearestZ)) {
						nearest = box;
						nearestZ = c.z;
					}
				}
			hitInfo = new RaycastHit { collider = nearest };
			return nearest != null;
		}
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class AnimationState
	{
		public AnimationClip clip { get; }
		public float speed { get; set; } = 1;
		public float time { get; set; }
		public float length => clip.length;
		internal bool playing;

		internal AnimationState (AnimationClip clip)
		{
			this.clip = clip;
		}
	}

	public class Animation : Component
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();

		public AnimationState this [string name] => states.TryGetValue (name, out var s) ? s : null;

		public bool isPlaying => states.Values.Any (s => s.playing);

		public void AddClip (AnimationClip clip, string newName)
		{
			states [newName] = new AnimationState (clip);
		}

		// Plays the state from its current time and stops the others.
		public bool Play (string animation)
		{
			if (!states.ContainsKey (animation)) {
				Debug.Log ("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (var s in states)
				s.Value.playing = s.Key == animation;
			return true;
		}

		// Stops every state and rewinds it.
		public void Stop ()
		{
			foreach (var s in states.Values) {
				s.playing = false;
				s.time = 0;
			}
		}

		// A state that reaches its end (or 0, played backwards) stops and rewinds.
		internal void Advance (float deltaTime)
		{
			foreach (var s in states.Values.Where (s => s.playing)) {
				s.time += deltaTime * s.speed;
				if (s.speed >= 0 ? s.time >= s.length : s.time <= 0) {
					s.playing = false;
					s.time = 0;
				}
			}
		}

		internal override void Copied ()
		{
			states = states.ToDictionary (s => s.Key, s => new AnimationState (s.Value.clip) { speed = s.Value.speed, time = s.Value.time });
		}
	}

	public struct AnimatorClipInfo
	{
	}

	// Keeps its integer parameters and the state last played; it does not advance.
	public class Animator : Component
	{
		Dictionary<string, int> integers = new Dictionary<string, int> ();

		public string state { get; private set; }

		public void SetInteger (string name, int value)
		{
			integers [name] = value;
		}

		public int GetInteger (string name)
		{
			return integers.TryGetValue (name, out var value) ? value : 0;
		}

		public void Play (string stateName, int layer, float normalizedTime)
		{
			state = stateName;
		}

		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo (int layerIndex)
		{
			return new AnimatorClipInfo[0];
		}

		internal override void Copied ()
		{
			integers = new Dictionary<string, int> (integers);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip { get; set; }
		public float pitch { get; set; } = 1;
		public int timesPlayed { get; private set; }

		public void Play ()
		{
			timesPlayed++;
		}

		public void PlayOneShot (AudioClip clip, float volumeScale = 1)
		{
			timesPlayed++;
		}
	}

	public class ParticleSystem : Component
	{
		public float playbackSpeed { get; set; } = 1;
		public int timesPlayed { get; private set; }

		public void Play ()
		{
			timesPlayed++;
		}
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset { get; set; }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";
		public Material material { get; private set; } = new Material ();

		internal override void Copied ()
		{
			material = new Material { mainTextureOffset = material.mainTextureOffset };
		}
	}
}
