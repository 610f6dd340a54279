/*
 * Shakes the camera by moving it on each physics tick to a random point within shakeAmplitude of
 * the position saved when CameraShake is enabled, keeping its own z. When shakeDuration runs out,
 * it returns to that saved position.
 */
using UnityEngine;

public class CameraShakeCtrl : MonoBehaviour {

	float shakeAmplitude = 0.7f;
	float decreaseFactor = 1.0f;

	float shakeDuration = 0f;

	Vector3 movingPos;
	Vector3 originalPos;
	bool camShakeEn=false;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (camShakeEn) {
			if (shakeDuration > 0) {
				movingPos = originalPos + Random.insideUnitSphere * shakeAmplitude;
				transform.localPosition = new Vector3 (movingPos.x, movingPos.y, transform.localPosition.z);
				// Duration falls by decreaseFactor per second, so a duration of 1 with a factor of
				// 2 lasts about half a second.
				shakeDuration -= Time.deltaTime * decreaseFactor;
	
			} else {
				camShakeEn=false;
				shakeDuration = 0f;
				transform.localPosition = originalPos;
			}
		}
	}

	public void CameraShake(bool isEnable,float durationSet,float amplitudeSet,float decFactor){
		if (isEnable) {
			camShakeEn=isEnable;	
			originalPos = transform.localPosition;
			shakeDuration = durationSet;
			shakeAmplitude = amplitudeSet;
			decreaseFactor = decFactor;
		} else {
			camShakeEn=isEnable;
			shakeDuration=0.0f;
		}

	}
}
