using UnityEngine;

/// <summary>
/// Self-destroys after 1 second; after 0.2 s alpha is multiplied by 0.9 each frame, so the fade
/// depends on frame rate.
/// </summary>
public class DestoryTimer : MonoBehaviour {
	private SpriteRenderer renderer;
	private float time;
	// Use this for initialization
	void Start () {
		Destroy(gameObject,1f);
		renderer=GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		time+=Time.deltaTime;
		if (time >= 0.2f) {
			float r=renderer.color.r;
			float g=renderer.color.g;
			float b=renderer.color.b;
			float a=renderer.color.a*0.9f;
			renderer.color=new Color(r,g,b,a);		
		}
	
	}
}
