using UnityEngine;

// 开头界面背景中的新L2D读取实验
public class L2DLoadCtrl : MonoBehaviour {

	/// <summary>
	/// These fields are never set.
	/// </summary>
	private Transform TransL2D_0;
	private Transform TransL2D_1;
	private Transform TransL2D_2;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
