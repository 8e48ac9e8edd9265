/*
 * Same relay: on click, sends methodName to messageReceiver with this object's name.
 */
using UnityEngine;

public class GUIMessenger : MonoBehaviour {
	
	public GameObject messageReceiver; 
	public string methodName = "OnClicked"; 
	
	public void OnClick()
	{
		messageReceiver.SendMessage(methodName, this.name, SendMessageOptions.DontRequireReceiver );
	}
	
}
