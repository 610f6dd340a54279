/*
 * Eases this object's local position and scale toward targets given to StartToMove, stepping both
 * with SmoothDamp on each physics tick. Once both are close, it snaps them exactly onto the
 * targets and clears the flag that GetMovingState reports.
 */
using UnityEngine;

public class BackGroundMoveCtrl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame

	Vector2 endLocPos;
	Vector2 endLocScale;
	Vector2 vV;
	Vector2 SRV;
	float tf = 4.0f;
	bool MovingEn;

	void FixedUpdate () {
		if (MovingEn) {
			transform.localPosition=Vector2.SmoothDamp(transform.localPosition,endLocPos,ref vV,tf*Time.deltaTime);
			transform.localScale=Vector2.SmoothDamp(transform.localScale,endLocScale,ref SRV,tf*Time.deltaTime);

			Vector2 dPos=new Vector2(transform.localPosition.x,transform.localPosition.y)-endLocPos;
			Vector2 dSca=new Vector2(transform.localScale.x,transform.localScale.y)-endLocScale;
			// Closeness is the summed absolute x and y gap: a position off by (0.05, 0.04) sums to
			// 0.09, which is under 0.1.
			if (Mathf.Abs (dPos.x)+Mathf.Abs(dPos.y)<0.1f && Mathf.Abs (dSca.x)+Mathf.Abs(dSca.y)<0.1f ) {
				MovingEn=false;
				transform.localPosition=endLocPos;
				transform.localScale=endLocScale;	
			}	
		}
	}

	public bool GetMovingState(){
		return MovingEn;
	}

	public void StartToMove(Vector2 endLocPosIn,Vector2 endLocScaleIn,float timeFactor,bool MovingEnable){
		MovingEn=MovingEnable;
		if (MovingEn) {
			endLocPos=endLocPosIn;
			endLocScale=endLocScaleIn;
			tf=timeFactor;
			vV=new Vector2(0.0f,0.0f);
			SRV=new Vector2(0.0f,0.0f);
		}
	}
}
