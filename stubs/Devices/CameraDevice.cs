// Stand-in for the AR camera plug-in's camera device, not the plug-in: there is no camera here, so a focus
// mode asked for is logged and accepted.
using UnityEngine;

public class CameraDevice
{
	public enum FocusMode { FOCUS_MODE_TRIGGERAUTO }

	public static CameraDevice Instance { get; } = new CameraDevice();

	public bool SetFocusMode(FocusMode mode)
	{
		Debug.Log("CameraDevice: focus mode " + mode);
		return true;
	}
}
