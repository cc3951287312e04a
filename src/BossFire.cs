/*
 * Forwards firing calls to the parent's Monster by passing a bullet number to changeBullet; each
 * method from fire0 to fire20 passes its own number.
 */
using UnityEngine;

public class BossFire : MonoBehaviour {

	Monster monster;
	void Start () {
		// Needs a Monster on the parent; a fire call before Start has run, or with no Monster
		// there, fails with a null reference.
		monster = transform.parent.GetComponent<Monster>();
	}
	void Update () {
	}

	public void fire(int count)
	{
		// count is passed unchanged, so fire(3) does the same as fire3().
		monster.changeBullet(count);
	}
	public void fire0()
	{
		monster.changeBullet(0);
	}
	public void fire1()
	{
		monster.changeBullet(1);
	}
	public void fire2()
	{
		monster.changeBullet(2);
	}
	public void fire3()
	{
		monster.changeBullet(3);
	}
	public void fire4()
	{
		monster.changeBullet(4);
	}
	public void fire5()
	{
		monster.changeBullet(5);
	}
	public void fire6()
	{
		monster.changeBullet(6);
	}
	public void fire7()
	{
		monster.changeBullet(7);
	}
	public void fire8()
	{
		monster.changeBullet(8);
	}
	public void fire9()
	{
		monster.changeBullet(9);
	}
	public void fire10()
	{
		monster.changeBullet(10);
	}
	public void fire11()
	{
		monster.changeBullet(11);
	}
	public void fire12()
	{
		monster.changeBullet(12);
	}
	public void fire13()
	{
		monster.changeBullet(13);
	}
	public void fire14()
	{
		monster.changeBullet(14);
	}
	public void fire15()
	{
		monster.changeBullet(15);
	}
	public void fire16()
	{
		monster.changeBullet(16);
	}
	public void fire17()
	{
		monster.changeBullet(17);
	}
	public void fire18()
	{
		monster.changeBullet(18);
	}
	public void fire19()
	{
		monster.changeBullet(19);
	}
	public void fire20()
	{
		monster.changeBullet(20);
	}
}
