/*
 * On wake, snaps the object to hideColor, tweens it to showColor over time after delay, then
 * deactivates it once delay plus time has passed, e.g. 3 s for delay 1 and time 2.
 */
using UnityEngine;
using System.Collections;

public class FadeIn : MonoBehaviour {
	public float time;
	public float delay;
	public Color hideColor;
	public Color showColor;

	void Awake () {
		gameObject.SetActive(true);
		iTweenExtensions.ColorTo(gameObject, hideColor, 0.00f, 0.00f);
		fadeIn();
	}

	void fadeIn () {
		iTweenExtensions.ColorTo(gameObject, showColor, time, delay);
		StartCoroutine(checkTimer(delay + time));
	}

	public IEnumerator checkTimer (float timeOut) {
		yield return new WaitForSeconds (timeOut);
		gameObject.SetActive(false);
	}
}
