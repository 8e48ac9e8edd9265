/*
 * Prints the name of each object this one starts colliding with.
 */
using UnityEngine;

public class DragCollisionTest : MonoBehaviour {
	

	void OnCollisionEnter(Collision col) {
		print(col.gameObject.name);
	}

}
