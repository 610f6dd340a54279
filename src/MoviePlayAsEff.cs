/*
 * Plays a movie texture from Resources on this object's renderer, with its sound on the
 * AudioSource played or stopped according to audioEn. LocalStopMovie halts both and drops the
 * clip, and does nothing if none is loaded.
 */
using UnityEngine;

// 动画特效(视频贴图播放)，播放视频为.ogg格式
public class MoviePlayAsEff : MonoBehaviour {

	private MovieTexture movieClip;
	
	void Start () {
	}
	
	void Update () {
	}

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
	}

	public void LocalStopMovie(){
		if (movieClip != null) {
			movieClip.Stop();
			GetComponent<AudioSource>().Stop ();
			movieClip=null;
		}
	}
}
