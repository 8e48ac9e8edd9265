/*
 * Only prints a message on click; Awake does nothing.
 */
using UnityEngine;

public class ClickPause : MonoBehaviour {

	void Awake ()
	{
	}
	
	public void OnClick ()
	{
	print("Clicked PAUSE!");
	}
}
