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

	/// <summary>Starts the host at the scene as a returning player who saw the comic, without the tutorial unless asked; with its prefs file if given.</summary>
	public Play(string scene = "cover", bool tutorial = false, string prefs = null)
	{
		foreach (var kv in initial)
			kv.Key.SetValue(null, kv.Value is ArrayList ? new ArrayList() : kv.Value is GameData ? new GameData() : kv.Value);
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		Input.held.Clear();
		Scene.errors.Clear();
		if (prefs == null)
		{
			prefs = Path.GetTempFileName();
			File.WriteAllText(prefs, "comicPlayed\t1\n" + (tutorial ? "" : "guidIndex\t99\n"));
		}
		PlayerPrefs.FilePath = prefs;
		Game = new Host.Game(Out);
		Game.Start(scene);
	}

	/// <summary>From the title through loading to the level select.</summary>
	public static Play Menu(bool tutorial = false)
	{
		return new Play("cover", tutorial).Do("wait 2.5", "key Space", "wait 1.5");
	}

	/// <summary>From the menu into level1, after the fly-in; without monsters the waves are stopped at once.</summary>
	public static Play Battle(bool monsters = true)
	{
		Play play = Menu().Do("click ui/Sections/StartGame", "wait 0.5", "click ui/Shop/startGame", "wait 0.6");
		if (!monsters) MonsterManager.instance.stopGenMonster();
		return play.Do("wait 2");
	}

	public static PlayerControl Player { get { return GM.playerControl; } }

	/// <summary>Drops the item's pick-up onto the player, as a killed monster drops it.</summary>
	public static GameObject Drop(string itemId)
	{
		GameManager.Item item = GM.itemRes[itemId];
		var go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Icon/" + item.prefab), Player.transform.position, Quaternion.identity);
		foreach (Gift gift in new[] { go.GetComponent<Gift>() }.Concat(go.transform.Cast<Transform>().Select(t => t.GetComponent<Gift>())))
			if (gift != null) gift.init(item);
		return go;
	}

	public static GameManager GM { get { return GameManager.getInstance(); } }

	public Play Do(params string[] commands)
	{
		int before = Out.ToString().Length;
		foreach (string c in commands) Game.Run(c);
		Assert.True(Scene.errors.Count == 0, string.Join("\n", Scene.errors));
		string said = Out.ToString().Substring(before);
		Assert.False(said.Contains("no active object") || said.Contains("is not a button"), said);
		return this;
	}

	public static T Find<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }

	public static bool Active(string path) { return GameObject.Find(path) != null; }

	public static string Text(string path) { return Find<UILabel>(path).text; }
}
