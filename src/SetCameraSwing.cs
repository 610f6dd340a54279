/*
 * Starts a 20-second CameraShakeCtrl swing of amplitude 0.1 whenever its timer is zero, and resets
 * the timer once it passes 20 seconds so the swing repeats.
 */
using UnityEngine;

public class SetCameraSwing : MonoBehaviour
{
    private float timeRec;
    private float swingAmp=0.1f;
    private float swingDuration=20;

    // Use this for initialization
    void Start()
    {
        timeRec = 0;
    }

    void FixedUpdate()
    {
        //SetSwingOrNot
        if (timeRec == 0)
        {
            GetComponent<CameraShakeCtrl>().CameraShake(true, swingDuration, swingAmp, 1f);
        }
        //TimeRec
        if (timeRec > swingDuration)
        {
            timeRec = 0;
        }
        else
            timeRec += Time.deltaTime;
    }
}
