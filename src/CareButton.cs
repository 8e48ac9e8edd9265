/*
 * Forwards a click to the game manager by sending btnClick with this object's name, and colors the
 * button and its need indicator through ColorTo. On wake it sets the need indicator to its show or
 * hide color, chosen by displayOnStart, and creates a Timer for this object. startTimer records a
 * callback method name, restarts the timer and begins a loop that sends the timer's current time
 * to that method on the game manager about once per second; stopTimer clears booTimerActive, so
 * the loop ends at its next tick.
 */
using UnityEngine;
using System.Collections;

public class CareButton : MonoBehaviour {
	
	public Color myHideColor;
	public Color myShowColor;
	public GameObject gameManager; 
	public GameObject needIndicator;
	public Color needIndicatorHideColor;
	public Color needIndicatorShowColor;
	public bool displayOnStart;
	
	private Timer timerInst;
	private bool booTimerActive;
	/// <summary>
	/// Name of the game manager method that sendTimerMessage calls; each startTimer replaces it.
	/// </summary>
	private string callBackMethod;
	
	void Awake()
	{
		initNeedIndicators();
		initTimer();
		
	}
	
	public void OnClick()
	{
		gameManager.SendMessage("btnClick", this.name, SendMessageOptions.DontRequireReceiver );
	}
	
	public void displayActiveState()
	{
		gameObject.ColorTo(myShowColor, 0.2f, 0f);
	}
	
	public void displayInactiveState()
	{
		gameObject.ColorTo(myHideColor, 0f, 0f);
	}
	
	void initNeedIndicators(){
				
		//Display or Hide Need Indicator on Launch
		
		if(displayOnStart){
			displayNeedIndicator(0);
		}else{
			hideNeedIndicator(0);
		}
	}
	
	
	void setNeedIndicator(Color color, float time)
	{
		needIndicator.ColorTo(color, time, 0f);

	}
	
	public void displayNeedIndicator(float time)
	{
		setNeedIndicator(needIndicatorShowColor, time);
	}
	
	public void hideNeedIndicator(float time)
	{
		setNeedIndicator(needIndicatorHideColor, time);
	}
	
	void initTimer(){
		timerInst = Timer.StartTimer(gameObject);
		timerInst.ResetTimer();
	}
	
	public void startTimer(string strCallBackMethod)
	{
		print(this.name + "--------------------- Start Timer -----------------------");
		callBackMethod = strCallBackMethod;
		timerInst.ResetTimer();
		timerInst.StartTimer();
		booTimerActive = true;
		// Sends the elapsed time to callBackMethod about once per second until stopTimer clears
		// booTimerActive; a loop from an earlier start is stopped first.
		StopAllCoroutines();
		StartCoroutine(sendTimerMessage(1));
	}
	
	public void stopTimer(){
		print(this.name + "--------------------- Stop Timer -----------------------");
		booTimerActive = false;
		timerInst.StopTimer();
	}
	
	public float getCurrentTime(){
		return timerInst.GetCurrentTime();
	}
	
	public IEnumerator sendTimerMessage( float timeOut )
    {
		yield return new WaitForSeconds (timeOut); 
		// The flag is checked after the wait, so a stopTimer during that second ends the chain
		// with no further send.
		if(booTimerActive){
			gameManager.SendMessage(callBackMethod, timerInst.GetCurrentTime(), SendMessageOptions.DontRequireReceiver );
			StartCoroutine(sendTimerMessage(1));	
		}
	}
	
}
