/*
 * Finds the object named GameManager once on wake and relays each OnClick to it as btnClick,
 * passing this object so buttons can be told apart.
 */
using UnityEngine;

public class ClickedObject : MonoBehaviour {
	//Member Variables

	GameObject gameManager;

	void Awake () 
	{
		gameManager = GameObject.Find ("GameManager");
	}

	void Start () 
	{

	}

	void OnClick () 
	{
		gameManager.SendMessage("btnClick", gameObject, SendMessageOptions.DontRequireReceiver);
	}

}
