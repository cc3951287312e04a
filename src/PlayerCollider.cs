/*
 * Reacts to trigger contacts on the player by tag: monster bullets call Hurt with the bullet's
 * damage, monsters and weapons kill the player, and gifts are collected.
 */
using UnityEngine;

public class PlayerCollider : MonoBehaviour {
	
	
	private PlayerControl player;
	
	// Use this for initialization
	void Start () {
		player=GameManager.getInstance().playerControl;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other){

		if(other.tag.CompareTo("monsterbullet")==0){
            PlayerControl pc = GameManager.getInstance().playerControl;
            // Neither damage nor death applies while the player is outOfcontrol or isDef is set.
            if (!pc.outOfcontrol && !loadDef())
            {
                MonsterBullet bullet = other.transform.GetComponent<MonsterBullet>();
                pc.Hurt(bullet.damage);
            }
		}else if(other.tag.CompareTo("monster")==0 || other.tag.CompareTo("weapon")==0){
            PlayerControl pc = GameManager.getInstance().playerControl;
            if (!pc.outOfcontrol && !loadDef())
            {
                pc.Dead();
            }
		}else if(other.tag.CompareTo("gift")==0){
			getGift(other);
		}
	
	}
	
	private bool loadDef(){
		if(GameManager.getInstance().playerControl.isDef){
			return true;
		}
		return false;
	}
	
	private void getGift(Collider other){
		GameMangerInit.musicManager.playGetItem();
		Gift gift=other.transform.GetComponent<Gift>();
		PlayerControl tempPlayer=GameManager.getInstance().playerControl;
		tempPlayer.addItem(gift.item);
		
		//增加制杖动画并且判断类型进行相应加成
		if(gift.item.type==GameManager.Item.TYPE_LEVEL){
			Instantiate(Resources.Load(PathConst.PATH_EFFECT+"SJ"), gift.transform.position, Quaternion.identity);
		}
	}
}
