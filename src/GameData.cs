/*
 * Holds the saved player state as a plain object and copies it to and from PlayerPrefs field by
 * field. GameDataManager keeps one static GameData whose field initialisers act as defaults: Load
 * reads each key with the current value as fallback, so missing keys keep those defaults. Save
 * writes the values back, writing the guid index only when asked and storing comicPlayed as 1.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;


public class GameData
{
	public string key;
	public string PlayerName;
	public int guidIndex;
	public int isActive;
	public float MusicVolume = 1.0f;
	public float SoundVolume = 1.0f;
	public int currentLevel = 1;
	public int maxLevel = 1;
	public int money = 1500;
	public string selectPlayerId = "1";
	/// <summary>
	/// Item and character stores are strings of ';'-terminated records with ','-separated fields;
	/// the default pack holds two records.
	/// </summary>
	public string pack = "4,1;2,1;";
	public string temp = string.Empty;
	public string character = "1,1,1;";
	public int comicPlayed = 0;

	public GameData ()
	{
		PlayerName = "Player";
		MusicVolume = 1.0f;
	}
}

public class GameDataManager
{
	public static GameData gameData = new GameData ();
	public static void saveMusic (float music)
	{
		PlayerPrefs.SetFloat("MusicVolume", music);
	}

	public static float loadMusic () 
	{
		// Falls back to the in-memory volume when no MusicVolume key has been saved.
		return PlayerPrefs.GetFloat("MusicVolume", gameData.MusicVolume);
	}

	public static void Save (bool guid)
	{
		PlayerPrefs.SetString("PlayerName", gameData.PlayerName);
		PlayerPrefs.SetFloat("MusicVolume", gameData.MusicVolume);
		PlayerPrefs.SetFloat("SoundVolume", gameData.SoundVolume);
		PlayerPrefs.SetInt("currentLevel", gameData.currentLevel);
		PlayerPrefs.SetInt("maxLevel", gameData.maxLevel);
		PlayerPrefs.SetInt("money", gameData.money);
		PlayerPrefs.SetString("selectPlayerId", gameData.selectPlayerId);
		PlayerPrefs.SetString("pack", gameData.pack);
		PlayerPrefs.SetString("temp", gameData.temp);
		PlayerPrefs.SetString("character", gameData.character);
		// When guid is false the stored guidIndex is left unchanged.
		if(guid) {
			PlayerPrefs.SetInt("guidIndex", gameData.guidIndex);
		}
		// Stored as 1 on every save, whatever gameData.comicPlayed holds.
		PlayerPrefs.SetInt("comicPlayed", 1);
		PlayerPrefs.SetInt("isActive", gameData.isActive);
	}

	public static void Load ()
	{
		gameData.PlayerName = PlayerPrefs.GetString("PlayerName", gameData.PlayerName);
		gameData.MusicVolume = PlayerPrefs.GetFloat("MusicVolume", gameData.MusicVolume);
		gameData.SoundVolume = PlayerPrefs.GetFloat("SoundVolume", gameData.SoundVolume);
		gameData.currentLevel = PlayerPrefs.GetInt("currentLevel", gameData.currentLevel);
		gameData.maxLevel = PlayerPrefs.GetInt("maxLevel", gameData.maxLevel);
		gameData.money = PlayerPrefs.GetInt("money", gameData.money);
		gameData.selectPlayerId = PlayerPrefs.GetString("selectPlayerId", gameData.selectPlayerId);
		gameData.pack = PlayerPrefs.GetString("pack", gameData.pack);
		gameData.temp = PlayerPrefs.GetString("temp", gameData.temp);
		gameData.character = PlayerPrefs.GetString("character", gameData.character);
		gameData.guidIndex = PlayerPrefs.GetInt("guidIndex", gameData.guidIndex);
		gameData.comicPlayed = PlayerPrefs.GetInt("comicPlayed", gameData.comicPlayed);
		gameData.isActive = PlayerPrefs.GetInt("isActive", gameData.isActive);
	}
}
