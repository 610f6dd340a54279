using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Carries the cut number across a scene load under the PlayerPrefs key "CutNo".
/// </summary>
public class DataTransfer : MonoBehaviour {

	public int GetCutNoTransfered(){
		// 0 when nothing was handed on, so a new scene starts at the first cut.
		return PlayerPrefs.GetInt ("CutNo", 0);
	}

	/// <summary>
	/// Stores the cut and loads the scene again; DataLink reads it in Awake and UIDialogBtnCtrl
	/// rebuilds that cut in Start.
	/// </summary>
	public void SetCutNoForTransfer(int cutNo){
		PlayerPrefs.SetInt ("CutNo", cutNo);
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}
}
