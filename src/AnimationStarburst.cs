/*
 * On start, loops a ping-pong scale from 0.225 over 1.5 seconds and keeps rotating the object
 * about its Z axis on a 15-second loop.
 */
using UnityEngine;

public class AnimationStarburst : MonoBehaviour {

	void Start () {

		iTweenExtensions.ScaleFrom(gameObject, 
		                 new Vector3(0.225f, 0.225f, 0.225f),
		                 1.50f, 
		                 0.00f,
		                 EaseType.easeInQuad,
		                 LoopType.pingPong);
		
		iTweenExtensions.RotateBy(gameObject, new Vector3 (0.00f, 0.00f, 1.00f), 15.00f, 0.00f, EaseType.linear, LoopType.loop);
	}
}
