/*
 * Preloads the prefabs a battle needs into a cache keyed by their Resources path when the scene
 * starts: the selected character's bullet, character and player prefabs, shared icons and effects,
 * and one prefab per distinct monster id listed by MonsterManager. Because each key equals its
 * load path, lookups use the same path string. Unused assets are released once caching is done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ResourceLoader : MonoBehaviour
{
	//cache
	public Dictionary<string, UnityEngine.Object> gameObjects = new Dictionary<string, UnityEngine.Object>();
	void Start ()
	{
		// Paths depend on selectPlayerId; for id "1" these load Prefabs/Bullets/bullet1_09 and
		// Prefabs/Character/101.
		gameObjects.Add ("Prefabs/Bullets/bullet"+GameManager.getInstance ().selectPlayerId+"_09", Resources.Load ("Prefabs/Bullets/bullet" + GameManager.getInstance().selectPlayerId+"_09"));
		gameObjects.Add ("Prefabs/Character/10" + GameManager.getInstance ().selectPlayerId, Resources.Load ("Prefabs/Character/10"+GameManager.getInstance().selectPlayerId));
		gameObjects.Add ("Prefabs/Character/player"+GameManager.getInstance ().selectPlayerId, Resources.Load ("Prefabs/Character/player" +GameManager.getInstance().selectPlayerId));
		gameObjects.Add ("Prefabs/Character/HUDUN", Resources.Load ("Prefabs/Character/HUDUN"));
		
		gameObjects.Add ("Prefabs/Icon/CILI", Resources.Load ("Prefabs/Icon/CILI"));
		gameObjects.Add ("Prefabs/Icon/DUN", Resources.Load ("Prefabs/Icon/DUN"));
		gameObjects.Add ("Prefabs/Icon/ICON_1", Resources.Load ("Prefabs/Icon/ICON_1"));
		gameObjects.Add ("Prefabs/Icon/ICON_2", Resources.Load ("Prefabs/Icon/ICON_2"));
		gameObjects.Add ("Prefabs/Icon/ICON_3", Resources.Load ("Prefabs/Icon/ICON_3"));
		gameObjects.Add ("Prefabs/Icon/ICON_SKILLS", Resources.Load ("Prefabs/Icon/ICON_SKILLS"));
		gameObjects.Add ("Prefabs/Icon/PASS", Resources.Load ("Prefabs/Icon/PASS"));
		gameObjects.Add ("Prefabs/Icon/STAR", Resources.Load ("Prefabs/Icon/STAR"));
		gameObjects.Add ("Prefabs/Effect/SJ", Resources.Load ("Prefabs/Effect/SJ"));
		gameObjects.Add ("Prefabs/Effect/EXP", Resources.Load ("Prefabs/Effect/EXP"));
		gameObjects.Add ("Prefabs/Effect/N02TX_SJ", Resources.Load ("Prefabs/Effect/N02TX_SJ"));

		// Needs an object tagged MonsterManager; the first element of each node's id names the
		// monster prefab.
		MonsterManager mm = GameObject.FindGameObjectWithTag ("MonsterManager").GetComponent<MonsterManager> ();
		ArrayList monsterList = mm.monsterList;
		foreach (MonsterManager.MonsterNode node in monsterList) {
			// Several nodes can share an id, and Dictionary.Add throws on a repeated key, so
			// repeats are skipped.
			if (!gameObjects.ContainsKey ("Prefabs/Monsters/" + node.id [0])) {
                gameObjects.Add ("Prefabs/Monsters/" + node.id [0], Resources.Load ("Prefabs/Monsters/" + node.id[0]));
			}
		}

		// Called after caching, so the loaded prefabs are now referenced by the dictionary and are
		// kept.
		Resources.UnloadUnusedAssets ();
	}

	void Update ()
	{
	
	}
}
