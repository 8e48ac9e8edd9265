/*
 * Swings the object a quarter turn about x and back forever, starting after 0.4 seconds.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour {
  
    // Use this for initialization
    void Start () {
        iTween.RotateBy(gameObject, iTween.Hash("x", 0.25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
    }

}
