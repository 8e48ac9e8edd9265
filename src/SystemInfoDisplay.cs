/*
 * Draws a box on each GUI pass with device model, type and name, separated by bars.
 */
using UnityEngine;

public class SystemInfoDisplay : MonoBehaviour {

	void OnGUI () 
	{
		GUILayout.Box ( SystemInfo.deviceModel + " | " + SystemInfo.deviceType + " | " + SystemInfo.deviceName);
	}
}
