using UnityEngine;

public class ParticleLayer : MonoBehaviour {

	public int index;

	public string layer="player";
	// Use this for initialization
	void Start () {
		// Puts the particles on a named sorting layer and order so they draw correctly among
		// sprites.
		particleSystem.renderer.sortingLayerName=layer;
		particleSystem.renderer.sortingOrder=index;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
