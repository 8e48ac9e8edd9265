/*
 * Sets this object's texture to textureLocked or textureUnlocked for the strings "locked" and
 * "unlocked"; any other string leaves the texture unchanged.
 */
using UnityEngine;

public class LevelProgressIndicator : MonoBehaviour 
{
	public Texture2D textureLocked;
	public Texture2D textureUnlocked;

	void Awake () 
	{

	}

	public void setIndicator(string myState)
	{
		if(myState == "locked" )
		{
			gameObject.renderer.material.mainTexture = textureLocked;
		}
		
		if(myState == "unlocked" )
		{
			gameObject.renderer.material.mainTexture = textureUnlocked;
		}
	}
}
