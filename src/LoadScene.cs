/*
 * Loading-screen step that reads the target scene from StageController and sets ad visibility for
 * it. It then loads the scene asynchronously, polling once per frame until loading finishes.
 */
using UnityEngine;
using System.Collections;

public class LoadScene : MonoBehaviour
{
	private string sceneToLoad;
	
	void Start()
	{
		sceneToLoad = StageController.Instance.GetSceneToLoad ();
		
		if (sceneToLoad == "MainMenu") {
			AdMobAndroid.hideBanner(true); 
		}
		
		else {
			AdManager.Resume();
		} 

		// The coroutine is started by name, so the string must match the method name exactly.
		StartCoroutine ("LoadLevelWithProgress");
	}
	
	
	private IEnumerator LoadLevelWithProgress()
	{
		AsyncOperation async = Application.LoadLevelAsync(sceneToLoad);
		while (!async.isDone) {
			yield return null;
			
		}
		
		// Removes only this component, not its GameObject.
		Destroy(this);
	}
}
