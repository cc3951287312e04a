using UnityEngine;

public class ParticDestory : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Removed after 1.5 seconds, whatever the particle duration.
		Destroy(gameObject,1.5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
