using UnityEngine;

/// <summary>
/// This script simulates the OnClick event on gameObjects that have colliders attached
/// </summary>
public class ObjectClikcer2D : MonoBehaviour 
{
	/// <summary>
	/// You can edit which method to call here, in the editor, per instance of this script.
	/// </summary>
	public string clickMethodName = "OnClick";
	
	// Update is called once per frame
	void Update () 
	{
		// Wait for mouse or touch
		if (Input.GetMouseButtonDown(0)) 
		{
			// Create ray at mouse or touch position
			Ray ray = camera.ScreenPointToRay(Input.mousePosition);

			// Cast ray
			RaycastHit2D hit = Physics2D.GetRayIntersection (ray, Mathf.Infinity);

			// GetRayIntersection returns the first 2D collider the ray meets at any distance; on a
			// miss, collider is null. A Camera must be on this object.
			if (hit.collider != null) 
			{
				// Send message associated with this script
				// You can change which method is called by changing the editable "clickMethodName" variable on the editors
				hit.transform.SendMessage(clickMethodName, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
