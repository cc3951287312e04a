using UnityEngine;

public class Destoryer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Called from an animation event; also removes the parent so the effect's wrapper object goes
	/// too.
	/// </summary>
	void DestroyGameObject(){
		Destroy(gameObject);
		if (this.transform.parent!=null) {
			Destroy(transform.parent.gameObject);		
		}
	}
}
