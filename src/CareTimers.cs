/*
 * Tracks three recurring needs, feed, clean and nap, each with its own Timer created on wake. A
 * coroutine checks all three about once per second while booTimersActive holds. When a timer
 * passes its interval, the code sends displayNeedIndicator with 0.3 to the matching object and
 * restarts that timer, so each need comes back roughly every interval.
 */
using UnityEngine;
using System.Collections;

public class CareTimers : MonoBehaviour {
	
	private Timer timerFeed;
	private Timer timerClean;
	private Timer timerNap;
	
	public GameObject feed;
	public GameObject clean;
	public GameObject nap;
	
	public float feedInterval;
	public float cleanInterval;
	public float napInterval;
	
	private bool booTimersActive;
	 
	
	void Awake()
	{
		booTimersActive = true;
		
		timerFeed = Timer.StartTimer(gameObject);
		timerClean = Timer.StartTimer(gameObject);
		timerNap = Timer.StartTimer(gameObject);
		
		StartCoroutine(checkTimers(1f));
	}
	
	
	
	public IEnumerator checkTimers( float timeOut )
    {
        while(booTimersActive){
		
		yield return new WaitForSeconds (timeOut); 
		print(timerFeed.GetCurrentTime());
		// The check is strict greater-than at one-second polls: with feedInterval 10, the reading
		// first exceeds 10 around the eleventh check.
		if( timerFeed.GetCurrentTime() > feedInterval){
			print("FEED");
			feed.SendMessage("displayNeedIndicator", 0.3f, SendMessageOptions.DontRequireReceiver );
			timerFeed.ResetTimer();
			timerFeed.StartTimer();
		}
		
		print(timerClean.GetCurrentTime());
		if( timerClean.GetCurrentTime() > cleanInterval){
			print("CLEAN");
			clean.SendMessage("displayNeedIndicator", 0.3f, SendMessageOptions.DontRequireReceiver );
			timerClean.ResetTimer();
			timerClean.StartTimer();
		}
		
		print(timerNap.GetCurrentTime());
		if( timerNap.GetCurrentTime() > napInterval){
			print("NAP");
			nap.SendMessage("displayNeedIndicator", 0.3f, SendMessageOptions.DontRequireReceiver );
			timerNap.ResetTimer();
			timerNap.StartTimer();
		}
		}
	}
	
}
