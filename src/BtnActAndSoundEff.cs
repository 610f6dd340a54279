/*
 * Plays a one-shot sound when the Button on this object is clicked, loading the clip by name from
 * Resources under Sound/UISE/ and playing it on the AudioSource tagged SEBtn.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnActAndSoundEff : MonoBehaviour {

	private AudioSource SEObj;
	private AudioClip SEfile;
	string filePath;
	string fileName;

	// Use this for initialization
	void Start () {
		filePath = "Sound/UISE/";
		SEObj = GameObject.FindWithTag ("SEBtn").GetComponent<AudioSource> ();
		SEObj.loop = false;
		gameObject.GetComponent<Button>().onClick.AddListener(() => {WhenClick();});
	}
	
	// Update is called once per frame
	void Update () {
	}

	void WhenClick(){
		//音频切换
		SEplay ("UI_buydiamond");
	}

	void SEplay(string fileName){
		SEfile = (AudioClip)Resources.Load(filePath+fileName);
		SEObj.clip = SEfile;
		SEObj.Play ();
	}
}
