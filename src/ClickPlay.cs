/*
 * Prints this object's name whenever it receives an OnClick message.
 */
using UnityEngine;

public class ClickPlay : MonoBehaviour {

	void Start () {
	
	}

	void OnClick() {
		print (gameObject.name);
	}	
}
