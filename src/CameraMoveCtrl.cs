/*
 * Glides the camera's local position and orthographic size toward targets from StartToMove, using
 * SmoothDamp on each physics tick, and copies the size to every child camera so they keep
 * matching. When both gaps are small, it snaps position, size and child sizes to the targets and
 * clears the flag that GetMovingState reports.
 */
using UnityEngine;

public class CameraMoveCtrl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	Vector3 endLocPos;
	float endSize;
	Vector3 vV;
	float SRV;
	float tf = 1.0f;
	bool MovingEn;
	void FixedUpdate () {
		if (MovingEn) {
			transform.localPosition=Vector3.SmoothDamp(transform.localPosition,endLocPos,ref vV,tf*Time.deltaTime);
			GetComponent<Camera>().orthographicSize=Mathf.SmoothDamp(GetComponent<Camera>().orthographicSize,endSize,ref SRV,tf*Time.deltaTime);

			//更改子摄像机的尺寸
			for ( int idx = 0; idx < transform.childCount; idx++) {
					Transform childCamTrans=transform.GetChild(idx);
				childCamTrans.GetComponent<Camera>().orthographicSize=GetComponent<Camera>().orthographicSize;
			}

			Vector3 dp=transform.localPosition-endLocPos;
			float ds=GetComponent<Camera>().orthographicSize-endSize;

			// Position counts as arrived when the summed x and y gap is under 0.01, and size when
			// its gap is under 0.001; z is left out because StartToMove keeps the current z.
			if (Mathf.Abs (dp.x)+Mathf.Abs(dp.y)<0.01f && Mathf.Abs (ds)<0.001f ) {
				MovingEn=false;
				transform.localPosition=endLocPos;
				GetComponent<Camera>().orthographicSize=endSize;
				//更改子摄像机的尺寸
				for ( int idx = 0; idx < transform.childCount; idx++) {
					Transform childCamTrans=transform.GetChild(idx);
					childCamTrans.GetComponent<Camera>().orthographicSize=endSize;
				}
			}
		}
	}

	public bool GetMovingState(){
		return MovingEn;
	}

	public void StartToMove(Vector2 endLocPosIn, float endSizeIn ,float timeFactor,bool MovingEnable){
		MovingEn=MovingEnable;
		if (MovingEn) {
			endLocPos=new Vector3(endLocPosIn.x,endLocPosIn.y,transform.localPosition.z);
			endSize=endSizeIn;
			tf=timeFactor;
			vV=new Vector3(0.0f,0.0f,0.0f);
			SRV=0.0f;
		}
	}
}
