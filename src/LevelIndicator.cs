/*
 * Forwards clicks to gameManager's btnClickLevelProgress, and shows the texture for a 1-based
 * level from myTextures, printing a message instead when the level is outside 1..Length.
 */
using UnityEngine;

public class LevelIndicator : MonoBehaviour
{
	public GameObject gameManager;
	public Texture2D[] myTextures;

	void Awake () 
	{
	}
	
	public void OnClick()
	{
		gameManager.SendMessage("btnClickLevelProgress", SendMessageOptions.DontRequireReceiver);
	}

	public void setIndicator(int intLevel)
	{
		if(intLevel < 1 || intLevel > myTextures.Length)
		{
			print("************ Invalid Level. Unable to load Indicator ************");
		}
		else
		{
			gameObject.renderer.material.mainTexture = myTextures[intLevel - 1];
		}
	}
}
