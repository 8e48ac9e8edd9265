/*
 * On click, plays sfx, punches the scale by 0.1 on x and y and greys the object over half a
 * second; when the punch finishes, iTween calls goToScene, which loads sceneName.
 */
using UnityEngine;

public class PunchSelection : MonoBehaviour {

	// Member Variables
	public string sfx = string.Empty;
	public string sceneName = string.Empty;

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
		iTween.PunchScale(gameObject, iTween.Hash("y", 0.10f, "x", 0.10f, "time", 0.5f, "oncomplete", "goToScene", "oncompletetarget", gameObject));
		iTween.ColorTo(gameObject, new Color (0.50f, 0.50f, 0.50f, 1.00f), 0.5f);
	}

	void goToScene() 
	{
		Application.LoadLevel(sceneName);
	}
}
