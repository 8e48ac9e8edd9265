/*
 * On start, sends one GET request with a fixed hash and code to a web API, waits for it in a
 * coroutine, and logs either the response body or the error.
 */
using UnityEngine;
using System.Collections;

public class PostURL : MonoBehaviour {	
	void Start () {
		string hash = "YOUR_API_HASH";
		string code = "KMNPR";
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
           Debug.Log("WWW Ok!: " + www.data);
       } else {
           Debug.Log("WWW Error: "+ www.error);
       }    
    }
}
