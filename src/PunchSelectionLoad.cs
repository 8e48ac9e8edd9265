/*
 * On wake, fades the loading object out instantly. On click, plays sfx, darkens this object, fades
 * loading in and punch-scales this object for half a second. When the punch ends, iTween calls
 * goToScene, which loads sceneName.
 */
using UnityEngine;

public class PunchSelectionLoad :MonoBehaviour {
	public GameObject loading;
	public string sfx = string.Empty;
	public string sceneName = string.Empty;

	void Awake() {
		iTween.FadeTo(loading,0,0);
	}
	// Use this for initialization
	void Start () {
	}
	
	void initButtons () {

	}

	public void OnClick() {

		AudioController.Play(sfx);
		iTween.PunchScale(gameObject, iTween.Hash("y",0.1f,"x",0.1f, "time",0.5f,"oncomplete","goToScene", "oncompletetarget", gameObject));
		iTween.ColorTo(gameObject, new Color(0.25f,0.25f,0.25f,1.0f), 0.5f);
		iTween.ColorTo(loading, new Color(1.0f,1.0f,1.0f,1.0f), 0.5f);
	}

	void goToScene() {
		Application.LoadLevel(sceneName);
	}
}
