// Stand-in for the Unity 4 engine (namespace UnityEngine), not Unity itself: objects, game objects,
// components and the clone and destroy rules that the game's scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal string objName = "";
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed;
			bool bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o)
		{
			if (o == null) return destroyed;
			return ReferenceEquals(this, o) || (o is Object ob && this == ob);
		}

		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject g) return Scene.Instantiate(g, null);
			if (original is Component c)
			{
				GameObject clone = Scene.Instantiate(c.gameObject, null);
				return clone.GetComponent(c.GetType());
			}
			// Any other Object, such as a Material or a TextAsset, throws here. Unity, unlike
			// this, can clone an asset that is neither a game object nor a component.
			throw new ArgumentException("Cannot instantiate " + original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			GameObject clone = Scene.Instantiate(src, t => { t.position = position; t.rotation = rotation; });
			return original is Component c ? clone.GetComponent(c.GetType()) : clone;
		}

		public static void Destroy(Object obj) { Scene.Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t) { Scene.Destroy(obj, t); }
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool inScene;
		bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Scene.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Besides setting the flag, only a change from inactive to active in the hierarchy has an
		/// effect: Scene.Activate calls Awake on components that have not yet been awoken. No
		/// OnEnable or OnDisable is ever sent, unlike Unity, which sends them when an object is
		/// switched on or off.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) Scene.Activate(this);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}

		/// <summary>
		/// The depth-first search here also looks into inactive children. Unity's
		/// GetComponentInChildren, unlike this, returns only components on active game objects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			T c = GetComponent<T>();
			if (c != null) return c;
			foreach (Transform child in transform)
			{
				c = child.gameObject.GetComponentInChildren<T>();
				if (c != null) return c;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string className) { return AddComponent(Scene.FindType(className)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (inScene && activeInHierarchy && !Scene.deferAwake) Scene.Awake(c);
			return c;
		}

		/// <summary>
		/// When no behaviour has the method, the message is dropped silently. Unity's default
		/// RequireReceiver option, unlike this, logs an error.
		/// </summary>
		public void SendMessage(string methodName) { Scene.Send(this, methodName, null, false); }

		public void SendMessage(string methodName, object value) { Scene.Send(this, methodName, value, true); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Scene.Objects())
				if (go.activeInHierarchy && (go.name == name || go.transform.Path() == name.TrimStart('/'))) return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// Any tag string is accepted, and a tag that no object carries gives null. Unity,
			// unlike this, throws for a tag that is not defined in the project.
			foreach (GameObject go in Scene.Objects()) if (go.activeInHierarchy && go.tag == tag) return go;
			return null;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled { get { return enabled && !destroyed && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Scene.StartCoroutine(this, routine); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; }
		}

		public Vector3 lossyScale
		{
			get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}

		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Transform FindChild(string name)
		{
			foreach (Transform t in children) if (t.name == name && !t.destroyed) return t;
			return null;
		}

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		internal string Path() { return parentT == null ? name : parentT.Path() + "/" + name; }
	}
}
