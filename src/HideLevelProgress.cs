/*
 * Forwards its OnClick to levelIndicator's OnClick handler, if it has one.
 */
using UnityEngine;

public class HideLevelProgress : MonoBehaviour
{
	public GameObject levelIndicator;
	
	public void OnClick()
	{
		levelIndicator.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}
