using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start of the game in a scene, driven by the host's commands.</summary>
public class Play
{
	static readonly Dictionary<FieldInfo, object> initial = typeof(GameManager).Assembly.GetTypes()
		.Where(t => !t.IsGenericTypeDefinition)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.ToDictionary(f => f, f => f.GetValue(null));

	public readonly StringWriter Out = new StringWriter();
	public readonly Host.Game Game;

	public Play(string scene = "cover", string prefs = null)
	{
		foreach (var kv in initial)
			kv.Key.SetValue(null, kv.Value is ArrayList ? new ArrayList() : kv.Value is GameData ? new GameData() : kv.Value);
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		Input.held.Clear();
		Scene.errors.Clear();
		PlayerPrefs.FilePath = prefs ?? Path.GetTempFileName();
		Game = new Host.Game(Out);
		Game.Start(scene);
	}

	public static GameManager GM { get { return GameManager.getInstance(); } }

	public Play Do(params string[] commands)
	{
		foreach (string c in commands) Game.Run(c);
		Assert.Empty(Scene.errors);
		return this;
	}

	public static T Find<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }

	public static bool Active(string path) { return GameObject.Find(path) != null; }

	public static string Text(string path) { return Find<UILabel>(path).text; }
}
