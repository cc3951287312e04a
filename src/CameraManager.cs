/*
 * Sets 60 frames per second and normal time on load. Escape saves the game, calls the static exit
 * method of an Android Java class, and pauses time until Cancel or Exit runs.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	
	public Camera mainCamera;
	public static bool isQuit;
	void Awake(){
		Application.targetFrameRate = 60;
		if (mainCamera==null) {
			mainCamera=Camera.main;		
		}
		Time.timeScale=1;
	}
	
	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey(KeyCode.Escape)&&!isQuit) {
			// The static flag stops a held key from repeating this step, and Cancel clears it.
			isQuit=true;
			GameManager.getInstance().Save(false);
			AndroidJavaClass javaClass = new AndroidJavaClass("com.ast.plane.PayUnity");
			javaClass.CallStatic("exit");	
			Time.timeScale=0;
		}
	}
	
	void Cancel() {
		isQuit=false;
		Time.timeScale=1;
	}
	void Exit(){
		Time.timeScale=1;
		GameManager.getInstance().Save(false);
		Application.Quit();		
	}
	
	
}
