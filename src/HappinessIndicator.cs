/*
 * Shows one texture from myTextures for a 1-based value, so 1 picks myTextures[0]; values outside
 * 1..Length only print a message.
 */
using UnityEngine;

public class HappinessIndicator : MonoBehaviour
{
	public Texture2D[] myTextures;
	
	void Awake () 
	{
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
