/*
 * Draws the temp skill item count and an image button that triggers the player's skill and spends
 * one temp skill item, at fixed pixel positions around mid-screen height.
 */
using UnityEngine;

public class UI : MonoBehaviour
{
	public Texture img;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnGUI ()
	{
		GUI.Label (new Rect (35, Screen.height / 2 + 150, 200, 50), GameManager.getInstance ().getTempItemCount (GameManager.Item.TYPE_SKILL) + "");
		if (GUI.Button (new Rect (20, (Screen.height / 2), 80, 80), img)) {
			GameManager.getInstance ().playerControl.userSkill ();
			GameManager.getInstance ().removeTempItem (GameManager.Item.TYPE_SKILL);
		}
	}
}
