/*
 * Loops a frame animation by loading every texture under gifPath from Resources and swapping the
 * renderer's main texture on physics ticks.
 */
using UnityEngine;


// 菜单界面，展示序列图帧动画，使用这种方式是为了效率比较高
public class LoadingAnimationCtrl : MonoBehaviour {

	public int playInteval = 4;
	public string gifPath = "image/loadingAnime/";

	Texture2D[] texAll;
	int frameIdx;

	// Use this for initialization
	void Start () {
		Object[] texT= Resources.LoadAll (gifPath);
		int sz = texT.Length;
		texAll = new Texture2D[sz];
		for (int i=0;i<sz;i++){
			texAll[i]=texT[i] as Texture2D;
		}
		GetComponent<Renderer> ().material.mainTexture = texAll [0];
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// Each texture stays for playInteval ticks: 4 ticks and 10 textures give indices 0 to 9
		// over 40 ticks.
		if (frameIdx<playInteval*texAll.Length) {
			GetComponent<Renderer> ().material.mainTexture = texAll [frameIdx / playInteval];
			frameIdx++;
		} else {
			frameIdx=0;
		}
	}
}
