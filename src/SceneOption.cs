/*
 * On click, loads sceneName directly, or with useLoader first makes a LevelLoaderData object
 * holding the scene name and extra wait, keeps it across the load with DontDestroyOnLoad, and
 * loads the Loader scene so LevelLoader can read it.
 */
using UnityEngine;

public class SceneOption : MonoBehaviour {
	//Member Variables
	public bool useLoader = true;
	public string sceneName = string.Empty;
	public float extraLoadTime = 2.00f;

	public void OnClick()
	{
		Debug.Log ("SceneOption");
		if (useLoader) {
			GameObject oGameObject = new GameObject("LevelLoaderData");
			
			LevelLoaderData oJKEasyLevelLoaderData = oGameObject.AddComponent<LevelLoaderData>();
			oJKEasyLevelLoaderData.sceneName = sceneName;
			oJKEasyLevelLoaderData.extraLoadTime = extraLoadTime;

			DontDestroyOnLoad(oGameObject);
			Application.LoadLevel("Loader");
		} else {
			Application.LoadLevel(sceneName);
		}
	}
}
