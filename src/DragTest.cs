/*
 * Drags this object with the mouse: press and release report its name to gameManager and send
 * setDragState true, then false, to animationManager; while held, the object follows the cursor.
 */
using UnityEngine;

public class DragTest : MonoBehaviour {

	public Camera guiCamera;
	public GameObject gameManager;
	public GameObject animationManager;
	
	void OnMouseDown()
	{
		gameManager.SendMessage("InteractiveItemMouseDown", this.name, SendMessageOptions.DontRequireReceiver );
		animationManager.SendMessage("setDragState",true,SendMessageOptions.DontRequireReceiver);
	}
	
	void OnMouseDrag()
	{
		// guiCamera maps the cursor into world space; the depth it yields is discarded.
		Vector3 mousePos = guiCamera.ScreenToWorldPoint(Input.mousePosition);
		mousePos.z = gameObject.transform.position.z; //Keep the z position constant while dragging the object
		gameObject.transform.position = mousePos;
	}
	
	void OnMouseUp()
	{
		animationManager.SendMessage("setDragState",false,SendMessageOptions.DontRequireReceiver);
		gameManager.SendMessage("InteractiveItemMouseUp", this.name, SendMessageOptions.DontRequireReceiver );
	}
	
}
