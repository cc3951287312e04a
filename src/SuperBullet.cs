/*
 * On first contact with a monster collider, spawns the selected character's super-bullet effect at
 * the bullet's x and the monster child's height, but only while the player's super-bullet mode is
 * on. Because the effect is created only while energyExp is null, each bullet spawns at most one,
 * and Update keeps its x following the bullet.
 */
using UnityEngine;

public class SuperBullet : MonoBehaviour
{
	public GameObject bullet;
	GameObject energyExp;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (energyExp != null) {
			energyExp.transform.position = new Vector3 (transform.position.x, energyExp.transform.position.y, 0);
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.tag.Equals ("monster")) {
			if (energyExp == null) {
				Monster m = other.transform.parent.GetComponent<Monster> ();
				if (m != null) {
					float y = m.child.transform.position.y;
					float x = transform.position.x;
					if (GameManager.getInstance ().playerControl.isSuperBullet) {
						energyExp = Instantiate (Resources.Load ("Prefabs/Effect/Bullets"+GameManager.getInstance().selectPlayerId+"_sj"), new Vector3 (x, y, 0), Quaternion.identity) as GameObject;
					}
				}
			}
		}
	
	}
}
