// Stand-in for the Unity 4 engine (namespace UnityEngine), not Unity itself: camera, sound, sprites,
// IMGUI, trigger colliders and the Animator with its animation events. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>An orthographic view at its object's position, 100 pixels a unit.</summary>
	public class Camera : Behaviour
	{
		public const float pixelsPerUnit = 100f;
		public float orthographicSize = 6.4f;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) / pixelsPerUnit, c.y + (p.y - Screen.height / 2f) / pixelsPerUnit, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * pixelsPerUnit + Screen.width / 2f, (p.y - c.y) * pixelsPerUnit + Screen.height / 2f, p.z - c.z);
		}
	}

	public class AudioClip : Object { }

	public class Texture : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Material : Object
	{
		public int renderQueue;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public class Sprite : Object
	{
		public Bounds bounds;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public Renderer particleRenderer = new Renderer();
		public Renderer renderer { get { return particleRenderer; } }
	}

	/// <summary>IMGUI: a button is pressed in the frame a touch begins inside its rect (y from the top).</summary>
	public static class GUI
	{
		/// <summary>The labels drawn in the last frame's OnGUI.</summary>
		public static readonly List<string> labels = new List<string>();

		public static void Label(Rect position, string text) { labels.Add(text); }

		public static bool Button(Rect position, Texture image)
		{
			foreach (Touch t in Input.touches)
				if (t.phase == TouchPhase.Began && position.Contains(new Vector2(t.position.x, Screen.height - t.position.y))) return true;
			return false;
		}
	}

	/// <summary>A trigger circle in the x-y plane; its radius is set by whoever builds the object.</summary>
	public class Collider : Behaviour
	{
		public float radius = 0.5f;

		internal virtual float WorldRadius()
		{
			Vector3 s = transform.lossyScale;
			return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
		}

		internal virtual Vector3 WorldCenter() { return transform.position; }

		internal virtual Vector2 WorldHalfSize() { return new Vector2(0, 0); }

		/// <summary>Circles and axis-aligned boxes overlap when the gap between their cores is within their radii.</summary>
		internal bool Overlaps(Collider other)
		{
			Vector3 p = WorldCenter(), q = other.WorldCenter();
			Vector2 h = WorldHalfSize(), k = other.WorldHalfSize();
			float dx = Math.Max(Math.Abs(p.x - q.x) - h.x - k.x, 0), dy = Math.Max(Math.Abs(p.y - q.y) - h.y - k.y, 0);
			float r = WorldRadius() + other.WorldRadius();
			return dx * dx + dy * dy <= r * r;
		}
	}

	/// <summary>A trigger box in the x-y plane, axis-aligned; size and center are in its object's units.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public Vector3 center;

		internal override float WorldRadius() { return 0; }

		internal override Vector3 WorldCenter()
		{
			Vector3 s = transform.lossyScale;
			return transform.position + new Vector3(center.x * s.x, center.y * s.y, 0);
		}

		internal override Vector2 WorldHalfSize()
		{
			Vector3 s = transform.lossyScale;
			return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
		}
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public object parameter;
		public AnimationEvent(float time, string functionName, object parameter = null)
		{
			this.time = time;
			this.functionName = functionName;
			this.parameter = parameter;
		}
	}

	/// <summary>Animation events in time order; a looping clip starts over after its length.</summary>
	public class AnimationClip : Object
	{
		public readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public bool loop;
		public float length;

		public AnimationClip Event(float time, string functionName, object parameter = null)
		{
			events.Add(new AnimationEvent(time, functionName, parameter));
			if (time > length) length = time;
			return this;
		}
	}

	/// <summary>Clips are keyed by a state or a parameter; entering one sends its events to this object.</summary>
	public class Animator : MonoBehaviour
	{
		public Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		public string defaultClip;
		public float speed = 1f;
		public Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public Dictionary<string, int> ints = new Dictionary<string, int>();
		[NonSerialized] AnimationClip current;
		[NonSerialized] float clipTime;
		[NonSerialized] int next;

		public void Play(string state) { Enter(state); }
		public void Play(int state) { Enter(state.ToString()); }
		public void SetTrigger(string name) { Enter(name); }

		public void SetBool(string name, bool value)
		{
			bools = new Dictionary<string, bool>(bools) { [name] = value };
			Enter(name);
		}

		public bool GetBool(string name) { return bools.TryGetValue(name, out bool b) && b; }

		public void SetInteger(string name, int value)
		{
			ints = new Dictionary<string, int>(ints) { [name] = value };
			Enter(name);
		}

		public int GetInteger(string name) { return ints.TryGetValue(name, out int i) ? i : 0; }

		void Enter(string key)
		{
			if (!clips.TryGetValue(key, out AnimationClip clip)) return;
			current = clip;
			clipTime = 0;
			next = 0;
		}

		internal void Restart()
		{
			current = null;
			if (defaultClip != null) Enter(defaultClip);
		}

		internal void Advance(float dt)
		{
			if (current == null) return;
			AnimationClip clip = current;
			clipTime += dt * speed;
			while (current == clip && next < clip.events.Count && clip.events[next].time <= clipTime && !destroyed && gameObject.activeInHierarchy)
			{
				AnimationEvent e = clip.events[next++];
				if (e.parameter == null) gameObject.SendMessage(e.functionName);
				else gameObject.SendMessage(e.functionName, e.parameter);
			}
			if (current == clip && clip.loop && clip.length > 0 && clipTime >= clip.length && next >= clip.events.Count)
			{
				clipTime -= clip.length;
				next = 0;
			}
		}
	}
}
