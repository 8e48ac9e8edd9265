/*
 * Runs in the loader scene: Awake takes the target scene and extra wait from the LevelLoaderData
 * object carried across the load, which SceneOption creates, and destroys it; Start waits that
 * long, then loads the scene asynchronously, yielding each frame until done.
 */
using UnityEngine;
using System.Collections;

public class LevelLoader : MonoBehaviour {

	//Member Variables
	private string sceneName;
	private float extraLoadTime;

	void Awake ()
	{
		LevelLoaderData oJKEasyLevelLoaderData = FindObjectOfType(typeof(LevelLoaderData)) as LevelLoaderData;
		sceneName = oJKEasyLevelLoaderData.sceneName;
		extraLoadTime = oJKEasyLevelLoaderData.extraLoadTime;
		Destroy (oJKEasyLevelLoaderData.gameObject);
	}

	IEnumerator Start () 
	{
		yield return new WaitForSeconds(extraLoadTime);

		AsyncOperation async = Application.LoadLevelAsync( sceneName );
		while ( !async.isDone ) 
		{
			yield return null;
		}
	}
}
