// Stand-in for the Unity 4 engine (namespace UnityEngine), not Unity itself: time, input, screen,
// application, resources, player prefs, logging and the Android bridge, fed and driven by the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public const float step = 1f / 60f;
		public static float timeScale = 1f;
		public static float time;
		public static int frameCount;
		/// <summary>
		/// Every frame lasts exactly a sixtieth of a second times timeScale. In Unity, deltaTime is
		/// the measured time of the last frame.
		/// </summary>
		public static float deltaTime { get { return step * timeScale; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None, Escape, Return, Space, UpArrow, DownArrow, LeftArrow, RightArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	/// <summary>Input as the host feeds it for the coming frame.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static bool anyKeyDown;
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
	}

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
	}

	public class AsyncOperation
	{
		public bool isDone;
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static bool isPlaying = true;
		public static int targetFrameRate;
		public static bool quitRequested;

		public static void LoadLevel(string name) { Scene.LoadLater(name, null); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation();
			Scene.LoadLater(name, op);
			return op;
		}

		public static void Quit() { quitRequested = true; }
	}

	public class TextAsset : Object
	{
		public string text;
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		/// <summary>The folder whose files Load returns as text assets.</summary>
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>Registers a prefab under its resource path; it is built on first load.</summary>
		public static void Register(string path, Func<GameObject> build) { builders[path] = build; prefabs.Remove(path); }

		public static Object Load(string path)
		{
			string dir = Path.GetDirectoryName(Path.Combine(folder, path));
			if (Directory.Exists(dir))
			{
				string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
				if (file != null) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			if (prefabs.TryGetValue(path, out GameObject go)) return go;
			if (!builders.TryGetValue(path, out Func<GameObject> build)) return null;
			go = Scene.BuildAsset(build);
			prefabs[path] = go;
			return go;
		}

		/// <summary>
		/// Does nothing here. Unity frees assets that nothing references and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	/// <summary>Kept in a text file whose path is a setting (UNITY_PLAYERPREFS, or FilePath).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");

		public static string FilePath
		{
			get { return path; }
			set { path = value; values = null; }
		}

		static Dictionary<string, string> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, string>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n").Replace("\\\\", "\\");
				}
			return values;
		}

		static void Set(string key, string value)
		{
			Values()[key] = value;
			// Every set rewrites the whole file at once. Unity, unlike this, keeps changes in
			// memory until PlayerPrefs.Save or quit.
			File.WriteAllLines(path, values.Select(kv => kv.Key + "\t" + kv.Value.Replace("\\", "\\\\").Replace("\n", "\\n")));
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Values().TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return Values().TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			return Values().TryGetValue(key, out string v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
	}

	public static class Debug
	{
		public static Action<string> output = Console.WriteLine;
		public static void Log(object message) { output(message == null ? "Null" : message.ToString()); }
	}

	public static class Handheld
	{
		/// <summary>
		/// Does nothing here; Unity vibrates the device.
		/// </summary>
		public static void Vibrate() { }
	}

	/// <summary>Calls the static method of the C# class in stubs/ whose full name is the Java class name.</summary>
	public class AndroidJavaClass
	{
		readonly Type type;
		public AndroidJavaClass(string className) { type = Scene.FindType(className); }

		object Invoke(string method, object[] args)
		{
			MethodInfo m = type.GetMethod(method, BindingFlags.Public | BindingFlags.Static);
			if (m == null) throw new MissingMethodException(type.FullName, method);
			return m.Invoke(null, args.Length == 0 ? null : args);
		}

		public void CallStatic(string method, params object[] args) { Invoke(method, args); }
		public T CallStatic<T>(string method, params object[] args) { return (T)Invoke(method, args); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	/// <summary>
	/// The type is dropped, so AddComponent adds no required components here. Unity, unlike this,
	/// adds them along with the component.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
