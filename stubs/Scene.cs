// Stand-in for the Unity 4 engine (namespace UnityEngine), not Unity itself: the scene and its frame
// loop (Awake, Start, Update, coroutines, animation events, LateUpdate, OnGUI, trigger contacts,
// destroys and level loads), run by the host one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Scene
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly List<Action> posted = new List<Action>();
		static string pendingLevel;
		static AsyncOperation pendingOp;
		internal static bool deferAwake;

		/// <summary>Exceptions thrown by the scripts; like Unity, the frame goes on after logging them.</summary>
		public static readonly List<Exception> errors = new List<Exception>();
		internal static bool buildingAsset;

		/// <summary>Registers the builder that makes the scene loaded under this name.</summary>
		public static void Register(string sceneName, Action builder) { builders[sceneName] = builder; }

		public static IEnumerable<GameObject> Objects() { return objects.ToArray(); }

		/// <summary>Builds a prefab: the objects made by build stay outside the scene and get no calls.</summary>
		public static GameObject BuildAsset(Func<GameObject> build)
		{
			bool b = buildingAsset, d = deferAwake;
			buildingAsset = deferAwake = true;
			try { return build(); }
			finally { buildingAsset = b; deferAwake = d; }
		}

		internal static void Register(GameObject go)
		{
			if (buildingAsset) return;
			go.inScene = true;
			objects.Add(go);
		}

		/// <summary>Destroys the current scene and builds the named one now.</summary>
		public static void Load(string sceneName)
		{
			if (!builders.TryGetValue(sceneName, out Action build)) throw new ArgumentException("Level '" + sceneName + "' is not registered");
			foreach (GameObject go in objects.ToArray()) Kill(go);
			objects.Clear();
			coroutines.Clear();
			destroys.Clear();
			contacts.Clear();
			Application.loadedLevelName = sceneName;
			deferAwake = true;
			try { build(); }
			finally { deferAwake = false; }
			foreach (GameObject go in objects.ToArray()) if (go.activeInHierarchy && go.transform.parent == null) Activate(go);
		}

		internal static void LoadLater(string sceneName, AsyncOperation op)
		{
			pendingLevel = sceneName;
			pendingOp = op;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name);
				if (t != null) return t;
			}
			throw new ArgumentException("No class named " + name);
		}

		internal static GameObject Instantiate(GameObject original, Action<Transform> place)
		{
			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			bool d = deferAwake;
			deferAwake = true;
			GameObject clone = Clone(original, null, map, pairs);
			deferAwake = d;
			foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, map);
			place?.Invoke(clone.transform);
			if (clone.activeInHierarchy && !deferAwake) Activate(clone);
			return clone;
		}

		static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.name + (parent == null ? "(Clone)" : "")) { tag = src.tag, layer = src.layer };
			go.SetActive(src.activeSelf);
			Transform t = go.transform, st = src.transform;
			if (parent != null) t.SetParent(parent, false);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			map[src] = go;
			map[st] = t;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = go.AddComponent(c.GetType());
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in st.children.ToArray()) if (!child.destroyed) Clone(child.gameObject, t, map, pairs);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool stub = from.GetType().Assembly == typeof(Scene).Assembly;
			for (Type type = from.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					bool own = stub || type.Assembly == typeof(Scene).Assembly;
					if (!own && !(f.IsPublic || f.IsDefined(typeof(SerializeField))) ) continue;
					object v = f.GetValue(from);
					if (!own && !Serializable(f.FieldType)) continue;
					f.SetValue(to, Remap(v, map));
				}
			}
		}

		/// <summary>
		/// Lists, other structs and [Serializable] classes are not counted as serializable here.
		/// Such fields of game scripts therefore keep their fresh-instance values in a clone,
		/// unlike Unity, which copies them.
		/// </summary>
		static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Quaternion) || t == typeof(Color) || t == typeof(Rect);
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (v is Array b) return b.Clone();
			return v;
		}

		internal static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy || !go.inScene) return;
			foreach (Component c in go.components.ToArray())
			{
				Awake(c);
				if (c is Animator an) an.Restart();
			}
			foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
		}

		internal static void Awake(Component c)
		{
			if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed)
			{
				mb.awoken = true;
				Call(mb, "Awake", null, false);
			}
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null) return;
			destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		/// <summary>
		/// No OnDestroy or OnDisable message is sent. Unity, unlike this, sends OnDestroy to each
		/// behaviour that was awoken.
		/// </summary>
		static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is Transform) { Kill(c.gameObject); return; }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			if (routine.MoveNext())
			{
				co.waitFor = routine.Current;
				coroutines.Add(co);
			}
			return co;
		}

		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod);
			methods[(type, name)] = m;
			return m;
		}

		static bool Call(Component c, string name, object arg, bool hasArg)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { hasArg ? arg : null };
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e)
			{
				errors.Add(e.InnerException);
				Debug.Log("Exception in " + c.GetType().Name + "." + name + ": " + e.InnerException);
			}
			return true;
		}

		/// <summary>Calls the method on every behaviour of the object that has it; false when none does.</summary>
		public static bool Send(GameObject go, string name, object arg, bool hasArg)
		{
			bool found = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) found |= Call(mb, name, arg, hasArg);
			return found;
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour mb && mb.enabled) list.Add(mb);
			return list;
		}

		/// <summary>Runs the action at the start of the next frame, as messages from the platform arrive.</summary>
		public static void Post(Action action) { posted.Add(action); }

		/// <summary>Runs one frame of the game.</summary>
		public static void Step()
		{
			Action[] arrived = posted.ToArray();
			posted.Clear();
			foreach (Action a in arrived) a();
			List<MonoBehaviour> all = Behaviours();
			foreach (MonoBehaviour b in all)
				if (!b.started && b.isActiveAndEnabled)
				{
					b.started = true;
					Call(b, "Start", null, false);
				}
			Contacts();
			foreach (MonoBehaviour b in all) if (b.started && b.isActiveAndEnabled) Call(b, "Update", null, false);
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
				// Any yielded value other than an unfinished AsyncOperation resumes the routine
				// next frame. A yielded Coroutine is therefore not waited on here, unlike Unity,
				// which resumes only when that nested coroutine ends.
				if (co.waitFor is AsyncOperation op && !op.isDone) continue;
				if (co.routine.MoveNext()) co.waitFor = co.routine.Current;
				else coroutines.Remove(co);
			}
			foreach (MonoBehaviour b in Behaviours()) if (b is Animator an) an.Advance(Time.deltaTime);
			foreach (MonoBehaviour b in Behaviours()) if (b.started) Call(b, "LateUpdate", null, false);
			GUI.labels.Clear();
			// OnGUI runs once a frame here. Unity calls it several times a frame, once for each
			// GUI event such as layout and repaint.
			foreach (MonoBehaviour b in Behaviours()) if (b.started) Call(b, "OnGUI", null, false);
			Time.time += Time.deltaTime;
			foreach (var d in destroys.ToArray())
				if (d.Value <= Time.time)
				{
					destroys.Remove(d);
					Kill(d.Key);
				}
			Time.frameCount++;
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				AsyncOperation op = pendingOp;
				pendingLevel = null;
				pendingOp = null;
				Load(level);
				if (op != null) op.isDone = true;
			}
		}

		/// <summary>
		/// Only OnTriggerEnter is ever sent, and no Rigidbody is needed. Unity, unlike this, also
		/// sends OnTriggerStay and OnTriggerExit, and reports trigger contacts only when one of the
		/// two objects has a Rigidbody.
		/// </summary>
		static void Contacts()
		{
			var live = new List<Collider>();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider col && col.enabled) live.Add(col);
			var now = new HashSet<(Collider, Collider)>();
			var enter = new List<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					if (!live[i].Overlaps(live[j])) continue;
					var key = (live[i], live[j]);
					now.Add(key);
					if (!contacts.Contains(key)) enter.Add(key);
				}
			contacts.Clear();
			contacts.UnionWith(now);
			foreach (var (a, b) in enter)
			{
				if (a.destroyed || b.destroyed || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
				Send(a.gameObject, "OnTriggerEnter", b, true);
				if (!b.destroyed && !a.destroyed) Send(b.gameObject, "OnTriggerEnter", a, true);
			}
		}
	}
}
