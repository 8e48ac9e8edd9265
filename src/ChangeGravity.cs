/*
 * On wake, sets global gravity to (0, force, 0); the default pulls downward.
 */
using UnityEngine;

public class ChangeGravity : MonoBehaviour {

	//Member Variables
	public float force = -25.0f;

	void Awake() 
	{
		Physics.gravity = new Vector3(0.0f, force, 0.0f);
	}
}
