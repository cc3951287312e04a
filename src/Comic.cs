using UnityEngine;

public class Comic : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Closing the comic always routes through the loading scene with level0 as the target.
	/// </summary>
	public void CloseComic () {
     
       GameManager.getInstance().loadScence = "level0";
       Application.LoadLevel("loading");
	}
}
