// Stand-in for the phone photo-library plug-in, not the plug-in: these machines have no photo album, so
// saving only logs the album and file name.
using System.Collections;
using UnityEngine;

public static class ScreenshotManager
{
	public static IEnumerator Save(string albumName, string fileName, bool callback)
	{
		yield return null;
		Debug.Log("ScreenshotManager: saved " + fileName + " to album " + albumName);
	}
}
