/*
 * Eases its transform toward a target local position and scale with SmoothDamp each fixed step
 * once StartToMove arms it. When close enough, it snaps exactly onto the target and disarms;
 * GetMovingState reports whether a move is still running.
 */
using UnityEngine;

public class L2DMovingCtrl : MonoBehaviour
{
    private Vector3 endLocPos;
    private Vector3 endLocScale;
    private Vector3 vV;
    private Vector3 SRV;
    private float tf = 4;

    private bool MovingEn = false;
    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {
        // In FixedUpdate, Time.deltaTime is the fixed step, so with tf 4 and a 0.02 step the
        // smoothing time is 0.08 seconds.
        if (MovingEn)
        {
            //Move
            transform.localPosition = Vector3.SmoothDamp(transform.localPosition, endLocPos, ref vV, tf * Time.deltaTime);
            transform.localScale = Vector3.SmoothDamp(transform.localScale, endLocScale, ref SRV, tf * Time.deltaTime);
            // The stop test sums position error against 0.1 and scale x plus z against 0.01; scale
            // y is not checked.
            Vector3 distance = transform.localPosition - endLocPos;
            Vector3 distanceScale = transform.localScale - endLocScale;
            //Off the MovingMode 
            if (Mathf.Abs(distance.x) + Mathf.Abs(distance.y) + Mathf.Abs(distance.z) < 0.1f && Mathf.Abs(distanceScale.x) + Mathf.Abs(distanceScale.z) < 0.01f)
            {
                MovingEn = false;
                transform.localPosition = endLocPos;
                transform.localScale = endLocScale;
            }
        }
    }
    public bool GetMovingState()
    {
        return MovingEn;
    }
    public void StartToMove(Vector3 endLocPosIn, Vector3 endLocScaleIn, float timeFactor, bool MovingEnable)
    {
        MovingEn = MovingEnable;
        if (MovingEn)
        {
            endLocPos = endLocPosIn;
            endLocScale = endLocScaleIn;
            tf = timeFactor;
            // Velocities restart at zero so a new target is not approached with speed left over
            // from the previous move.
            vV = new Vector3(0, 0, 0);
            SRV = new Vector3(0, 0, 0);
        }
    }
}
