/*
 * Applies damage to the parent Monster when skills, player bullets or super bullets hit this
 * collider. Hits count only while the collider sits inside the screen bounds. For a boss, each
 * skill hit spawns an effect that is added to a list, and Update moves every listed effect to the
 * current skill's x and the monster's height.
 */
using UnityEngine;
using System.Collections;


public class MonsterCollider : MonoBehaviour
{
	private Monster monster;
	private SpriteRenderer renderer;
	private GameObject skillEffect;
	private Transform skillTrans;
	/// <summary>
	/// Holds every skill effect spawned on a boss, and Update skips entries that have since been
	/// destroyed.
	/// </summary>
	ArrayList list = new ArrayList();
	// Use this for initialization
	void Start ()
	{
		monster = transform.parent.GetComponent<Monster>();
		renderer = transform.GetComponentInChildren<SpriteRenderer>();
	}
    
	// Update is called once per frame
	void Update ()
	{
		if(skillEffect != null && monster != null && skillTrans != null)
		{
			foreach(GameObject  e in list)
			{
				if(e != null)
				{
					e.transform.position = new Vector3(skillTrans.position.x,monster.child.position.y);	
				}
			}
		}

	}

	void OnTriggerEnter(Collider other)
	{
		float skHeight = 0, skWidth = 0;
		if (renderer != null) {
			skHeight = renderer.sprite.bounds.size.y / 2;
			skWidth = renderer.sprite.bounds.size.x / 2;
			// Sprites taller than 9 units use a quarter of their height, so tall bosses can be hit
			// sooner.
			if (skHeight > 4.5) {
				skHeight = skHeight / 2;
			}
		}
        if (transform.position.y + skHeight < 6.4) {
		    if (transform.position.x > -3.6 && transform.position.x < 3.6) {
				if (other.tag.CompareTo("skill") == 0) {
					// Bosses take one tenth of the skill value per hit.
					if(monster.isBoss)
					{
						monster.Hurt(GameManager.getInstance().getItemSkill().value/10f);
						skillEffect = Instantiate(Resources.Load("Prefabs/Effect/N02TX_SJ"), new Vector3(other.transform.position.x,monster.child.position.y,0), Quaternion.identity) as GameObject;	
						list.Add(skillEffect);
						skillTrans = other.transform;				
					}
					else
					{
						monster.Hurt(GameManager.getInstance().getItemSkill().value);
					}
				} 
				else if (other.tag.CompareTo("playerbullet") == 0 || other.tag.CompareTo("winmanbullet") == 0) {
					MonsterBullet mb = other.transform.GetComponent<MonsterBullet>();
					Instantiate(Resources.Load("Prefabs/Bullets/AIDA"), mb.transform.position, Quaternion.identity);
					if (GameManager.getInstance().playerControl != null && !GameManager.getInstance().playerControl.isPreview) {
						GameMangerInit.musicManager.playBullet();
					}
					monster.Hurt(mb.damage);
				} 
				else if (other.tag.Equals("superbullet")) {
					SuperBullet superb = other.gameObject.GetComponent<SuperBullet>();
                    MonsterBullet mb1 = superb.bullet.GetComponent<MonsterBullet>();
                    // Damage scales by (level + 10) / 10, so level 5 deals 1.5 times the bullet's
                    // damage.
                    monster.Hurt(mb1.damage *((GameManager.getInstance().playerControl.getCStgLevel()+10)/10f));
				}
		    }
        }
	}
}
