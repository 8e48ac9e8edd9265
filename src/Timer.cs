/*
 * Measures game time on an object. While running, the elapsed time is the held total plus
 * Time.time since the last start; stopping folds that into the held total, so a restart counts on
 * from it.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

	//Member Variables
	private float startTime;
	private float heldTime;
	private bool running;

	public static Timer StartTimer (GameObject go)
	{
		Timer timer = go.AddComponent<Timer>();
		timer.StartTimer();
		return timer;
	}

	// Counts on from the time it holds.
	public void StartTimer ()
	{
		if (!running) {
			startTime = Time.time;
			running = true;
		}
	}

	public void StopTimer ()
	{
		heldTime = GetCurrentTime();
		running = false;
	}

	public void ResetTimer ()
	{
		heldTime = 0.00f;
		startTime = Time.time;
	}

	public float GetCurrentTime ()
	{
		if (running) {
			return heldTime + Time.time - startTime;
		}
		return heldTime;
	}

	public string GetCurrentTimeString ()
	{
		float time = GetCurrentTime();
		int minutes = Mathf.FloorToInt(time / 60F);
		// For example, 125.7 s gives 2 minutes and 5 seconds, shown as "02:05".
		int seconds = Mathf.FloorToInt(time - minutes * 60);
		return string.Format("{0:00}:{1:00}", minutes, seconds);
	}

	public bool IsTimerRunning ()
	{
		return running;
	}
}
