using UnityEngine;
using System.Collections;

public class BuddyCamera : MonoBehaviour {
public GameObject cameraButton;
public GameObject photoSavingMessage;
public AudioClip camerSFX;
	
void Awake ()
	{
		// The button needs both its active state and its collider enabled to be shown and
		// clickable at launch.
		setObjectState(cameraButton, true);
		
		// Sets the photo taken message to inactive so that it doesn't get seen on initial load
		setObjectState(photoSavingMessage, false);
		
		
	}
	void Start ()
	{	
		
	}
	
	public void OnClicked ()
	{
		SavePhoto();
	}
	
	public void SavePhoto()
	{
		
		// Play the camera sound when the camera button is clicked and hide the camera button
		audio.clip = camerSFX;
		audio.Play();
		// Hiding the button keeps a second click from starting another save while this one runs.
		setObjectState(cameraButton, false);
		
		//*************************** Custom Code Start *******************************
		StartCoroutine(ShowMessageBox(.5f));
		
		//This line calls the Screenshot Manager plugin and takes in three inputs. 
		//The first input is for what album you want to save the image to.
		//The second input is for what filename you want to give the image.
		StartCoroutine(ScreenshotManager.Save("weird-animals", "weird-animals", false));
		//*************************** Custom Code End *********************************
	}

	public IEnumerator ShowMessageBox(float timeOut)
    {
		yield return new WaitForSeconds (timeOut); 
		setObjectState(photoSavingMessage, true);
		
		// 3 is to leave time for the photo to save and to show the photo taken message
		StartCoroutine(WaitBeforeDisplaying(3));
	}
	
	public IEnumerator WaitBeforeDisplaying(float timeOut)
    {
		yield return new WaitForSeconds (timeOut);
		setObjectState(cameraButton, true);
		setObjectState(photoSavingMessage, false);
	}
	
	//Sets the game object to active and both activates and deactivates
	//the button's "collider"
	void setObjectState (GameObject go, bool goState)
	{
		// Deactivation alone is paired with disabling the collider so a hidden object can't take
		// clicks.
		go.SetActive(goState);
		
		if(go.collider){
			go.collider.enabled = goState;
		}
	}
}
