/*
 * Loads the scene named in the static sceneToLoad asynchronously, defaulting to MainMenu when it
 * is null. Progress is printed each frame, and the component removes itself once loading is done.
 * Awake keeps it alive across the load so the coroutine can finish.
 */
using UnityEngine;
using System.Collections;

public class LoadGameScript : MonoBehaviour {
	public static string sceneToLoad;
	void Start () {
		if(sceneToLoad == null)
			sceneToLoad = "MainMenu";
		StartCoroutine(LoadLevelWithProgress());
	}
	
	IEnumerator LoadLevelWithProgress()
	{
		AsyncOperation async = Application.LoadLevelAsync(sceneToLoad);
	    while (!async.isDone)
	    {
	        print("%: " + async.progress);
	        yield return null;
	    }
	    Destroy(this);
	}
	
	void Awake()
    {
        DontDestroyOnLoad(this);
    }
}
