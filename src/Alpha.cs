/*
 * Fades this object's sprite in from transparent, keeping its RGB and raising alpha each frame
 * until it reaches 1.
 */
using UnityEngine;

public class Alpha : MonoBehaviour {

	//渐变。

	private SpriteRenderer renderer;
	private float alpha = 0;
	void Start () {
		renderer = transform.GetComponent<SpriteRenderer>();
		renderer.color = new Color(renderer.color.r,renderer.color.g,renderer.color.b,alpha);
	}
	

	void Update () {
		
		if(alpha < 1)
		{
			// The step is per frame, not per second, so the sprite is opaque after about 100
			// frames at any frame rate.
			alpha += 0.01f;
			
			renderer.color = new Color(renderer.color.r,renderer.color.g,renderer.color.b,alpha);
		}
	}
}
