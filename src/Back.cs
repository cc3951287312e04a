using UnityEngine;

public class Back : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{ 
		// Logs every frame.
		Debug.Log(transform.localPosition);
	}
}
