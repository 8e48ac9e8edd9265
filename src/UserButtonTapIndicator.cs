/*
 * On click, logs, plays the buttonTap sound and tints the object's material dark grey; nothing
 * here restores its color.
 */
using UnityEngine;

public class UserButtonTapIndicator : MonoBehaviour {

	public void OnClick () 
	{
		Debug.Log ("UserButtonTapIndicator");
		AudioController.Play ("buttonTap", 1.00f, 0.00f, 0.00f);
		gameObject.renderer.material.color = new Color (0.25f, 0.25f, 0.25f, 1.00f);
	}
}
