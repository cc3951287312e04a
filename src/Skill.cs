/*
 * Provides the steps of the player's skill: hiding the player off-screen while saving its
 * position, spawning a white-screen prefab, clearing monsters and bullets, slowing and restoring
 * time, and handing control back. For character "1", control restores the savedPos that hide
 * stored, so hide must run first.
 */
using UnityEngine;
using System.Collections;

public class Skill : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void hide ()
	{
		Vector3 p = GameManager.getInstance ().playerControl.transform.position;
		GameManager.getInstance ().playerControl.savedPos = new Vector3 (p.x, p.y, p.z);
		// Parks the player at (-10, -10, 0) while the skill plays.
		GameManager.getInstance ().playerControl.transform.position = new Vector3 (-10, -10, 0);
	}
	
	public void openWhiteScreen ()
	{
		GameObject w = Instantiate (Resources.Load ("Prefabs/Character/101s"), new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
	}
	
	public void control ()
	{
		if (GameManager.getInstance ().selectPlayerId == "1") {
			GameManager.getInstance ().playerControl.transform.position = GameManager.getInstance ().playerControl.savedPos;
		}
		GameManager.getInstance ().playerControl.outOfcontrol = false;	
		GameManager.getInstance ().playerControl.isSkill = false;
	}
	
	/// <summary>
	/// Ordinary monsters are destroyed, while a boss takes half the skill item's value as damage
	/// and is kept; monsterList is rebuilt holding only that boss. All bullets are destroyed and
	/// their list replaced.
	/// </summary>
	public static void killAll(){
		ArrayList monsterLs = GameManager.getInstance().monsterList;
		GameObject bossObj = null;
		foreach(GameObject obj in monsterLs){
			if(obj!=null){
				Monster m = obj.GetComponent<Monster>();
				if(m.isBoss){
					m.Hurt(GameManager.getInstance().getItemSkill().value/2.0f);
					bossObj = obj;
				}else{
					m.Destoryer();
				}
			}
		}
		GameManager.getInstance().monsterList = new ArrayList();
		if(bossObj!=null){
			GameManager.getInstance().monsterList.Add(bossObj);
		}
		ArrayList mList = GameManager.getInstance().bulletList;
		foreach(GameObject obj in mList){
			Destroy(obj);
		}
		GameManager.getInstance().bulletList = new ArrayList();
	}
	
	public void kill()
	{
		Skill.killAll();
	}
	
	public void timeZoomIn()
	{
		Time.timeScale = 0.5f;
	}
	
	public void timeZoomOut()
	{
		Time.timeScale = 1f;

	}
}
