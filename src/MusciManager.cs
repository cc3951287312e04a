/*
 * Plays sound effects as one-shots on this object's AudioSource, one clip per public method, so
 * overlapping effects do not cut each other off. The static instance is assigned in Start, so it
 * stays null until this component's Start has run.
 */
using UnityEngine;

public class MusciManager : MonoBehaviour {
	
	public static MusciManager instance;
	public AudioClip bullet;
	public AudioClip monsterBullet;
	public AudioClip getItem;
	public AudioClip skill;
	public AudioClip bigExp;
	public AudioClip numadd;
	public AudioClip superbullet;
	
	// Use this for initialization
	void Awake () {
	
	}
	
	public void playSuperBullet(){
		audio.PlayOneShot(superbullet);
	}
	
	public void playBigExp(){
		audio.PlayOneShot(bigExp);
	}
	
	public void playNumAdd(){
		audio.PlayOneShot(numadd);
	}
	
	public void playBullet(){
	}
	
	public void playGetItem(){
		audio.PlayOneShot(getItem);	
	}
	
	public void playSkill(){
		audio.PlayOneShot(skill);	
	}
	
	public void playMonsterBullet(){
		audio.PlayOneShot(monsterBullet);	
	}
	
	// Use this for initialization
	void Start () {
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
