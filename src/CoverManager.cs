/*
 * Runs the cover screen. Start initializes the Android side and sets the global volume from its
 * music switch and the saved setting. Once the intro animation calls AnimEnd, the next touch or
 * key press loads save data and opens the loading scene, aimed at the comic on a first play and at
 * level0 otherwise.
 */
using UnityEngine;

public class CoverManager : MonoBehaviour {

	public GameObject touchAnim;
    private bool control;
	public static bool  isMusicIn = false;
	public GameObject music;
	public GameObject musicIn;
	public GameObject logo;
	// Use this for initialization
	void Start () {
		logo.SetActive(true);
        AndroidJavaClass javaClass = new AndroidJavaClass("com.ast.plane.PayUnity");
        javaClass.CallStatic("init");
		bool musicEnabled= javaClass.CallStatic<bool>("isMusicEnabled");
		if(musicEnabled){
			float  volume=GameDataManager.loadMusic();
			// When music is enabled, a saved volume of 0 is replaced by 1 on disk and in the game
			// manager before it becomes the listener volume.
			if(volume==0){
				GameDataManager.saveMusic(1);
				GameManager.getInstance().music=1;
			}
			AudioListener.volume=GameManager.getInstance().music;
		}else{
			GameManager.getInstance().music=0;
			GameDataManager.saveMusic(1);
			AudioListener.volume=0;
			
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(isMusicIn){
			if(AudioListener.volume!=0){
				musicIn.audio.volume=1;
			}
		}
		if (control) {
			if (!touchAnim.activeSelf) {
				touchAnim.SetActive(true);
				if(AudioListener.volume!=0){
					music.audio.volume=1;
				}
			}
			
			if (Input.touches.Length > 0||Input.anyKeyDown) {
				// control is cleared first so the load is requested only once.
				control=false;
                
				GameDataManager.Load();
                GameManager.getInstance().loadScence=GameDataManager.gameData.comicPlayed==0?"comic":"level0";
				Application.LoadLevel("loading");
			}
		}
		// The logo enabled in Start shows through the intro and is hidden once it ends.
		if (control) logo.SetActive(false);
	}
	public void setActive(){
		logo.SetActive(false);
	}
	
	public void AnimEnd(){
		control = true;
	}
	
	public void MusicIn () {
	}
}
