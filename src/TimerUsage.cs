using UnityEngine;

public class TimerUsage : MonoBehaviour {

	//Member Variables
	private Timer timerInst;	

	// Use this for initialization
	void Start () {
		timerInst = Timer.StartTimer(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		if (timerInst != null)
		{
			Debug.Log(timerInst.GetCurrentTimeString());
			Debug.Log(timerInst.GetCurrentTime());

			// Each click toggles the timer: it stops a running timer, or restarts a stopped one
			// from zero.
			if (Input.GetMouseButtonDown(0))
			{
				if (timerInst.IsTimerRunning())
				{
					timerInst.StopTimer();
				}
				else
				{
					timerInst.ResetTimer();
					timerInst.StartTimer();
				}
			}
		}
	}
}
