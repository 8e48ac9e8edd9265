using UnityEngine;
using System.Collections;

/// <summary>
/// This Script triggers the camera autofocus a few times, every few seconds, after the QCAR has started.
/// Each focus call starts the next one in a new coroutine.
/// This behaviour should be added to the ARCamera GameObject.
/// </summary>
public class SetCameraFocusMode : MonoBehaviour
{


    #region MONOBEHAVIOR

    // Use this for initialization
    IEnumerator Start()
    {
        QCARBehaviour qcarBehavior = null;
        // Polls every frame until QCARBehaviour is found; this loop never ends if the component is
        // missing.
        while (qcarBehavior == null)
        {
            qcarBehavior = GetComponent<QCARBehaviour>();
            yield return null;
        }
        // Waits at least one frame even when already initialized.
        do
        {
            yield return null;
        } while (!qcarBehavior.mIsInitialized);
        // SetFocus(2) triggers autofocus three times, about 5, 10 and 15 seconds from here.
        StartCoroutine(SetFocus(2));
    }
    
    IEnumerator SetFocus(int timesLeft){
        yield return new WaitForSeconds(5.0f);
        SetCameraFocus();
        if(timesLeft>0){
            timesLeft--;
            StartCoroutine(SetFocus(timesLeft));
        }
    }
    
    #endregion // MONOBEHAVIOUR


    #region PRIVATE_METHODS
    private void SetCameraFocus()
    {
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO);
    }
    #endregion // PRIVATE_METHODS
}
