using UnityEngine;

/// <summary>
/// Fades the sprite by 0.1 alpha per frame and destroys itself at zero, so the fade speed depends
/// on frame rate.
/// </summary>
public class Shadow : MonoBehaviour
{
	SpriteRenderer renderer;
	float alpha;
	// Use this for initialization
	void Start ()
	{
		renderer = transform.GetComponent<SpriteRenderer> ();
		alpha = renderer.color.a;
	}
	
	// Update is called once per frame
	void Update ()
	{
		alpha -= 0.1f;
		renderer.color = new Color (renderer.color.r, renderer.color.g, renderer.color.b, alpha);
		if (renderer.color.a <= 0) {
			Destroy (this.gameObject);
		}
	}
}
