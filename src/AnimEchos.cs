/*
 * Deactivates its object once the static echo flag is cleared, then resets the flag.
 */
using UnityEngine;

public class AnimEchos : MonoBehaviour{
	public static bool echo = true;
	// Use this for initialization
	void Start ()
	{
	
	}

	void Update ()
	{
		if(!echo){
			gameObject.SetActive(false);
			echo = true;
		}
	}
}
