/*
 * Carries a scene name and an extra load time as data only.
 */
using UnityEngine;

public class LevelLoaderData : MonoBehaviour {
	//Member Variables
	public string sceneName = string.Empty;
	public float extraLoadTime;
}
