/*
 * Moves each transform down at speed units per second and lifts it by 25.6 once it reaches -12.8,
 * so the pieces loop as an endless background.
 */
using UnityEngine;

public class BgScroll : MonoBehaviour {

	//滚动的背景
	public Transform[] trans;

	public Camera mainCamera ;
	public float speed = 1;
	void Start(){
	}
	
	void Update () {
		for (int i = 0; i < trans.Length; i++) { //连续播放背景图片
			Vector3 vec = trans[i].position;
			trans[i].position = new Vector3(vec.x ,vec.y - Time.deltaTime * speed,vec.z);
			if(trans[i].position.y <= -12.8)
			{
				vec = trans[i].position;
				trans[i].position = new Vector3(vec.x,vec.y + 25.6f,vec.z);
			}
		}
	}
}
