/*
 * Waits half a second after the scene starts, then loads, once and asynchronously, the scene named
 * by GameManager.loadScence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;

public class Loading : MonoBehaviour {
    
    private AsyncOperation async = null;
    private bool isLoading;
    private float time;
    

	// Use this for initialization
	void Start () {
        // Resets time scale, which may have been left slowed; otherwise the 0.5 s wait would run
        // slower.
        Time.timeScale = 1.0f;
        isLoading = true;
    }

    void OnGUI(){
        
        
        }

    private IEnumerator loadScence()
    {
        async = Application.LoadLevelAsync(GameManager.getInstance().loadScence);
        yield return async;
    }

	// Update is called once per frame
	void Update () {
        time += Time.deltaTime;
        // isLoading is cleared right after starting, so the coroutine starts only once.
        if (isLoading&&time>0.5f)
        {
            StartCoroutine(loadScence());
            isLoading = false;
        }
	}
}
