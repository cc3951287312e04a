/*
 * Drives the game from text commands in place of the engine's loop: the constructor fixes
 * invariant culture, routes Debug output to the writer and registers prefabs and scenes, Start
 * loads a scene, and Main feeds each stdin line to Run until quit or end of input. Input is kept
 * in static state that Frames clears after every step, so a press counts as new for one frame
 * only; Show prints the active hierarchy for inspection.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Host
{
	/// <summary>Plays Unity's part: registers scenes and prefabs, runs frames and feeds input from commands.</summary>
	public class Game
	{
		public const int FramesPerSecond = 60;
		readonly TextWriter output;

		public Game(TextWriter output)
		{
			this.output = output;
			// Invariant culture makes float parsing and printing use a dot on any machine.
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			Debug.output = output.WriteLine;
			Prefabs.Register();
			Scenes.Register();
			Battle.Register();
		}

		public void Start(string scene)
		{
			// Clears an earlier quit so the loaded scene can run.
			Application.quitRequested = false;
			Scene.Load(scene);
		}

		public static void Main(string[] args)
		{
			Console.OutputEncoding = Encoding.UTF8;
			var game = new Game(Console.Out);
			game.Start(args.Length > 0 ? args[0] : "cover");
			string line;
			while (!Application.quitRequested && (line = Console.ReadLine()) != null)
				if (!game.Run(line)) break;
		}

		void Frames(int count)
		{
			for (int i = 0; i < count && !Application.quitRequested; i++)
			{
				Scene.Step();
				Input.anyKeyDown = false;
				Input.touches = new Touch[0];
			}
		}

		/// <summary>
		/// Rounds seconds to frames: 0.5 gives 30, 0.01 gives round(0.6) = 1.
		/// </summary>
		static int ToFrames(string seconds) { return (int)Math.Round(float.Parse(seconds, CultureInfo.InvariantCulture) * FramesPerSecond); }

		/// <summary>Runs one command; false on quit.</summary>
		public bool Run(string line)
		{
			// A null separator array splits on any whitespace; empty entries from repeated spaces
			// are dropped.
			string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0) return true;
			try
			{
				switch (a[0])
				{
					case "quit":
						return false;
					case "wait":
						Frames(ToFrames(a[1]));
						break;
					case "key":
						KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), a[1], true);
						// Holds for at least one frame, so key space 0 still gives one frame.
						int frames = a.Length > 2 ? Math.Max(1, ToFrames(a[2])) : 1;
						Input.held.Add(key);
						Input.anyKeyDown = true;
						Frames(frames);
						Input.held.Remove(key);
						break;
					case "touch":
						var p = new Vector2(float.Parse(a[1], CultureInfo.InvariantCulture), float.Parse(a[2], CultureInfo.InvariantCulture));
						// A tap is two steps at one point, Began then Ended, run outside Frames.
						Input.touches = new[] { new Touch { position = p, phase = TouchPhase.Began } };
						Scene.Step();
						Input.touches = new[] { new Touch { position = p, phase = TouchPhase.Ended } };
						Scene.Step();
						Input.touches = new Touch[0];
						break;
					case "click":
						GameObject go = GameObject.Find(a[1]);
						if (go == null) output.WriteLine("no active object " + a[1]);
						else if (go.GetComponent<UIEventListener>() == null) output.WriteLine(a[1] + " is not a button");
						else Scene.Send(go, "OnClick", null, false);
						break;
					case "slide":
						GameObject s = GameObject.Find(a[1]);
						UISlider slider = s == null ? null : s.GetComponent<UISlider>();
						if (slider == null) output.WriteLine("no active slider " + a[1]);
						else slider.value = float.Parse(a[2], CultureInfo.InvariantCulture);
						break;
					case "show":
						output.WriteLine(Show());
						break;
					default:
						output.WriteLine("unknown command " + a[0]);
						break;
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
			{
				output.WriteLine("bad command: " + line);
			}
			// A command can make the scene request quit, which also ends Main's loop.
			return !Application.quitRequested;
		}

		/// <summary>The loaded scene and every active object with its label, sprite or slider; buttons are marked as tappable.</summary>
		public static string Show()
		{
			var sb = new StringBuilder("scene " + Application.loadedLevelName + "\n");
			foreach (GameObject go in Scene.Objects().Where(o => o.activeInHierarchy))
			{
				sb.Append(Path(go));
				UILabel label = go.GetComponent<UILabel>();
				UISprite sprite = go.GetComponent<UISprite>();
				UISlider slider = go.GetComponent<UISlider>();
				// Disabled labels are omitted, such as the menu's BossInfoLabel.
				if (label != null && label.enabled) sb.Append(" \"" + label.text + "\"");
				if (sprite != null) sb.Append(" [" + sprite.spriteName + "]");
				if (slider != null) sb.Append(" =" + slider.value.ToString(CultureInfo.InvariantCulture));
				if (go.GetComponent<UIEventListener>() != null) sb.Append(" <tap>");
				sb.Append('\n');
			}
			foreach (string label in GUI.labels) sb.Append("gui \"" + label + "\"\n");
			return sb.ToString().TrimEnd();
		}

		public static string Path(GameObject go)
		{
			// Joins names from the root down, giving paths like ui/Dialog/EnsureBtn.
			return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
		}
	}
}
