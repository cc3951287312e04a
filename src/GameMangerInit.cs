/*
 * Unity component that starts each run of the shared GameManager. Start creates or fetches it,
 * resets run state, spawns the selected character's prefab and finds the music manager, then OnGUI
 * and Update forward each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameMangerInit : MonoBehaviour {

	public static MusciManager musicManager;

	// Use this for initialization
	void Start () {

		GameManager.getInstance ();
		GameManager.getInstance ().init ();
		// The prefab path ends with the selected id; for example, id "1" loads "player1".
		GameObject character = Instantiate (Resources.Load ("Prefabs/Character/player" + GameManager.getInstance ().selectPlayerId)) as GameObject;
		PlayerControl player = character.GetComponent<PlayerControl> ();
		player.init ();
		GameManager.getInstance ().setPlayer (player);
		character = GameObject.FindGameObjectWithTag ("musicManager");
		musicManager = character.GetComponent<MusciManager> ();
	}

	public static void freeGifts(Dictionary<string, GiftUse> giftUses) {
		foreach(GiftUse giftUse in giftUses.Values) {
			Destroy(giftUse.gameObject);
		}
	}
	
	void OnGUI () {
		GameManager.getInstance ().OnGUI ();
	}
	
	// Update is called once per frame
	void Update () {
		GameManager.getInstance ().Update ();
	}
}
