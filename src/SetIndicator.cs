/*
 * Shows the texture for a 1-based level number from myTextures, so level 1 uses the first texture;
 * numbers outside 1..Length only print a message, and Awake applies an initial level.
 */
using UnityEngine;

public class SetIndicator : MonoBehaviour
{
	public Texture2D[] myTextures;
	public int myDefault = 1;
	
	void Awake () 
	{
		PlayerPrefs.DeleteKey("Shred Level");


		if( PlayerPrefs.HasKey("Shred Level") ) 
		{
			setIndicator(PlayerPrefs.GetInt("Shred Level"));
		}
		else
		{
			setIndicator(1);
		}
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


	public void setNewLevel()
	{
	}
}
