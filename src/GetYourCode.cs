/*
 * Lets the user type a code of up to five characters with the on-screen keyboard, checks it
 * against a web service and shows the result in a dialog. Update copies the keyboard text into
 * textMesh every frame; submitting starts a request whose coroutine sets status, and displayDialog
 * picks a texture from it. Closing the dialog after a success sends OnClick to backButton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GetYourCode : MonoBehaviour {
	//Member Variables - UI
	public TextMesh textMesh;
	private iPhoneKeyboard keyboard;
	private string currentText;
	public GameObject backButton;

	//Member Variables - dialog UI
	public GameObject dialogBox;
	public Texture successDialog;
	public Texture failDialog;
	public Texture failedConnectionDialog;
	private string status;

	void Awake () 
	{
		currentText = string.Empty;
		textMesh.text = currentText;
		initDialog();
	}

	public void OnClick () 
	{
		OnClicked ("keyboard");
	}

	/// <summary>
	/// Routes by object name: the keyboard opens, the dialog closes, the submit button sends the
	/// code, and any other name is ignored.
	/// </summary>
	public void OnClicked (string strObjectName)
	{
		switch(strObjectName) 
		{
			case "keyboard":
				print ("keyboard");
				keyboard = iPhoneKeyboard.Open (currentText, iPhoneKeyboardType.Default, false, false, false, false, "Default Keyboard");
			break;
			case "DialogBox":
				hideDialog ();
			break;
			case "BtnSubmit":
				CheckCode();
			break;
			default:
			break;
		}
	}

	void Update () 
	{
		checkKeyboard();
	}

	void checkKeyboard ()
	{
		if (keyboard != null) {
			currentText = keyboard.text;
			// Example: typed "ABCDEFG" becomes "ABCDE".
			if (currentText.Length > 5) {
				currentText = currentText.Substring (0, 5);
			}
			textMesh.text = currentText;
		}
	}

	public void CheckCode ()
	{
		string hash = "YOUR_API_HASH";
		// Escaping keeps the typed text from breaking the query string; null text is sent as
		// empty.
		string code = WWW.EscapeURL(currentText ?? string.Empty);
		string url = "http://membership.example/api.php?hash=" + hash + "&code=" + code;
		WWW www = new WWW(url);
		StartCoroutine(WaitForRequest(www));
	}

	IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		// check for errors
		if (www.error == null)
		{
			// Only this exact body counts as success, and only success sets the BonusGameUnlocked
			// preference.
			if (www.data == "result=1|") {
				PlayerPrefs.SetString("BonusGameUnlocked", "true");
				status = "success";
				displayDialog();
			} else {
				status = "fail";
				displayDialog();
			}

		} else {
			status = "failedconnection";
			displayDialog();
			Debug.Log("WWW Error: "+ www.error);
		}    
	}

	void initDialog ()
	{
		// Cleared before hideDialog so the first hide cannot forward a click to backButton.
		status = string.Empty;
		hideDialog();
	}

	void displayDialog ()
	{
		switch(status) 
		{
			case "success":
				dialogBox.renderer.material.mainTexture = successDialog;
			break;
			case "fail":
				dialogBox.renderer.material.mainTexture = failDialog;
			break;
			case "failedconnection":
				dialogBox.renderer.material.mainTexture = failedConnectionDialog;
			break;
			default:
			break;
		}
		dialogBox.SetActive(true);
		dialogBox.collider.enabled = true;
	}

	void hideDialog ()
	{
		dialogBox.SetActive (false);
		dialogBox.collider.enabled = false;
		if (status == "success") {
			backButton.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}

}
