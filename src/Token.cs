/*
 * Makes the object a trigger that rotates in a loop about z. When a Player-tagged collider enters,
 * it plays the token sound, asks GameManager to update its count and destroys itself.
 */
using UnityEngine;

public class Token : MonoBehaviour {
	private GameObject gameManager;
	// Use this for initialization
	void Awake () {
		collider.isTrigger = true;
		gameManager = GameObject.Find("GameManager");
	}

	void  Start () {
		gameObject.RotateBy(new Vector3(0.0f,0.0f,1.0f), 3.0f, 0.0f, EaseType.linear, LoopType.loop);
	}
	
	void OnTriggerEnter ( Collider other  ){			
		if(other.tag=="Player"){
			tokenGet();
		}
	}

	void tokenGet(){
		AudioController.Play("token");
		gameManager.SendMessage("updateTokenCount",SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}
}
