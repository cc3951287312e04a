/*
 * Switches the background track on this object's AudioSource: each change stops the current clip,
 * sets the new one to loop and plays it.
 */
using UnityEngine;

public class MusicChange : MonoBehaviour {
	
	public static MusicChange instance;
	
	public AudioClip battle;
	public AudioClip boss;
	public AudioClip menu;
	
	// Use this for initialization
	void Start () {
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Stops playback but keeps the current clip; MonsterManager.warning calls it before a boss.
	/// </summary>
	public void Stop(){
		audio.Stop();
	}
	
	public void changeToBoss(){
		audio.Stop();
		audio.clip=boss;
		audio.loop=true;
		audio.Play();
	}
	
	public void changeToMenu(){
		audio.Stop();
		audio.clip=menu;
		audio.loop=true;
		audio.Play();
	}
}
