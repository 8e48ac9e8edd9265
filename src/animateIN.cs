/*
 * On start, grows the object from zero scale with an overshooting ease and fades it in from
 * transparent white, each with its own time and delay.
 */
using UnityEngine;

public class animateIN : MonoBehaviour {

	public float scaleTime;
	public float scaleDelay;
	public float fadeTime;
	public float fadeDelay;

	void Start () {
		iTweenExtensions.ScaleFrom(gameObject, new Vector3 (0.00f, 0.00f, 0.00f), scaleTime, scaleDelay, EaseType.easeOutBack);			   
		iTweenExtensions.ColorFrom(gameObject, new Color (1.00f, 1.00f, 1.00f, 0.00f), fadeTime, fadeDelay);
	}
}
