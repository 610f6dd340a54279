/*
 * Shows a movie on a UI element, hiding it with zero scale while no clip is loaded or the clip is
 * not playing, and scaling it to (128, 0, 72) while it plays. Clips come from Resources through
 * LocalLoadMovie or from a URL through the DownLoadMovie coroutine, and Escape stops playback.
 */
using UnityEngine;
using System.Collections;

// 开头动画(视频贴图播放)，插接在Unity的UI框架

public class MoviePlayAsOP : MonoBehaviour {

	private MovieTexture movieClip;
	
	void Start () {
		GetComponent<RectTransform> ().localScale = new Vector3 (0f, 0f, 0f);
	}
	
	void Update () {

		// This is checked every frame, so a clip that ends on its own is hidden on the next
		// Update.
		if (movieClip == null) {
			GetComponent<RectTransform> ().localScale = new Vector3 (0f, 0f, 0f);
		} else {
			if(movieClip.isPlaying){
				GetComponent<RectTransform> ().localScale = new Vector3 (128f, 0f, 72f);
			}else{
				GetComponent<RectTransform> ().localScale = new Vector3 (0f, 0f, 0f);
			}
			if (Input.GetKey (KeyCode.Escape)) {
				LocalStopMovie();
			}
		}
	}

	// 从URL中读取视频
	IEnumerator DownLoadMovie(string url)
	{
		WWW www = new WWW(url);
		// Waits for the download, then for buffering, checking once per frame, before starting
		// picture and sound.
		while(!www.isDone)
			yield return 0;
		Debug.Log(Time.time);//测量请求、下载视频所需的时间
		movieClip = www.movie;
		while(!movieClip.isReadyToPlay)//缓冲
			yield return 0;
		//获取音频
		GetComponent<AudioSource>().clip = movieClip.audioClip;
		//渲染
		GetComponent<Renderer>().material.mainTexture = movieClip;
		//是否要循环播放
		movieClip.loop = false;
		//播放视频
		movieClip.Play();
		//播放音频音频
		GetComponent<AudioSource>().Play();
		yield return www;
	}

	// 从本地加载视频并在指定位置播放
	public void LocalLoadMovie(string filepath, bool loopEn,bool audioEn){
		movieClip = (MovieTexture)Resources.Load (filepath);
		GetComponent<Renderer>().material.mainTexture = movieClip;
		GetComponent<AudioSource>().clip = movieClip.audioClip;
		movieClip.loop = loopEn;
		movieClip.Play ();


		if (audioEn) {
			GetComponent<AudioSource> ().Play ();
		} else {
			GetComponent<AudioSource> ().Stop ();
		}
		// Scaling here shows the element at once rather than on the next Update.
		GetComponent<RectTransform> ().localScale = new Vector3 (128f, 0f, 72f);
	}

	// 强制终止视频
	public void LocalStopMovie(){
		if (movieClip != null) {
			movieClip.Stop();
			GetComponent<AudioSource>().Stop ();
			movieClip=null;
			GetComponent<RectTransform> ().localScale = new Vector3 (0f, 0f, 0f);
		} else {
			GetComponent<RectTransform>().localScale = new Vector3(0f,0f,0f);
		}
	}
}
