/*
 * On click, plays sfx and tweens the object to grey over 0.25 s; when that tween completes, iTween
 * calls goToScene, which loads sceneName only if goToSceneState is set.
 */
using UnityEngine;

public class GenericSelection : MonoBehaviour {

	// Member Variables
	public string sfx = string.Empty;
	public string sceneName = string.Empty;
	public bool goToSceneState = true;

	void Awake () {

	}

	void Start () {
	
	}

	void initButtons () 
	{

	}

	public void OnClick() 
	{
		AudioController.Play(sfx, 1.00f, 0.00f, 0.00f);
		iTween.ColorTo(gameObject, iTween.Hash( "time", 0.25f, "color", new Color (0.50f, 0.50f, 0.50f, 1.00f), "oncomplete", "goToScene", "oncompletetarget", gameObject));
	}

	void goToScene() 
	{
		if (goToSceneState) {
			Application.LoadLevel(sceneName);
		}
	}
}
