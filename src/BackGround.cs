/*
 * Spawns the current level's background prefab, then reacts to two static flags set elsewhere: it
 * spawns a random torn-apart effect every 5 seconds and shakes the background with device
 * vibration.
 */
using UnityEngine;

public class BackGround : MonoBehaviour {

	//生成背景，包括主角被撕碎的动画以及受击后背景的震动。
	private int shakeIndex = 0;
	private float shakeTimer = 0;
	/// <summary>
	/// Vertical offsets from the starting y, one applied every 0.05 s; the final 0 puts the
	/// background back at rest.
	/// </summary>
	private float[] shakes = {0.1f,-0.1f,0.15f,-0.15f,0.2f,-0.2f,0.13f,-0.13f,0.08f,-0.08f,0};

	private string[] mutilates = {"Mutilated_06","Mutilated_01","Mutilated_04","Mutilated_02","Mutilated_05","Mutilated_03"};

	public static bool isShake = false;
	public static bool isMutilated = false;
	private float Mtime = 0;
	private int index = 0;
	private GameObject bg;
	private float y;

	void Start () {

		bg = Instantiate(Resources.Load("Prefabs/Background/Bg"+GameManager.getInstance().currentLevel),transform.position,Quaternion.identity) as GameObject;
		y = bg.transform.position.y;
		isMutilated = false;
	}
	
	void Update () {

		if(isMutilated)
		{
			Mtime -= Time.deltaTime;
			if(Mtime <= 0)
			{
				// The int overload of Random.Range excludes 6, so index covers all six names.
				index = UnityEngine.Random.Range(0,6);
				Instantiate(Resources.Load("Prefabs/Background/"+mutilates[index]),new Vector3(-10,-10,0),Quaternion.identity);
				Mtime = 5;
			}
		}
		else
		{
			// Resetting to 0 makes the next flag set spawn an effect on its first frame.
			Mtime = 0 ;
		}

		if(isShake)
		{
			shakeTimer += Time.deltaTime;
			if(shakeTimer > 0.05f)
			{
				shakeTimer = 0;
				bg.transform.position = new Vector3(bg.transform.position.x,y+shakes[shakeIndex],bg.transform.position.z);
				Handheld.Vibrate();
				shakeIndex++;
				// Once every offset has played, the flag is cleared so the shake stops until set
				// again.
				if(shakeIndex >= shakes.Length)
				{
					shakeTimer = 0;
					shakeIndex = 0;
					isShake = false;
				}
			}
		}
	}
}
