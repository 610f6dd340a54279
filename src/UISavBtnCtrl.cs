/*
 * Drives one save entry's buttons: it holds the save id given by SetId and forwards load and
 * delete requests for that id to the UIMenuBtnCtrl found by tag. Its load and delete confirm
 * panels start as children of the entry; opening one moves it under the save panel, and closing
 * moves it back before zooming it out.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISavBtnCtrl : MonoBehaviour {

	//代表对应存档的ID
	private int id;
	private Transform UIMenuBtnCollection;
	private Transform loadConfirmPanel;
	private Transform delConfirmPanel;

	// Use this for initialization
	void Start () {
		UIMenuBtnCollection = GameObject.FindWithTag ("UIMenuBtnCollection").transform;
		loadConfirmPanel = transform.FindChild ("LoadConfirmPanel");
		delConfirmPanel = transform.FindChild ("DelConfirmPanel");
		int i = 0;
		loadConfirmPanel.GetComponent<Image> ().maskable = false;
		// With maskable set to false, each Image and Text in the confirm panels ignores any UI
		// mask above it, so the panels are drawn whole.
		for (i = 0; i < loadConfirmPanel.GetComponentsInChildren<Image>().Length; i++) {
			loadConfirmPanel.GetComponentsInChildren<Image>()[i].maskable = false;
		}
		for (i = 0; i < loadConfirmPanel.GetComponentsInChildren<Text>().Length; i++) {
			loadConfirmPanel.GetComponentsInChildren<Text>()[i].maskable = false;
		}
		delConfirmPanel.GetComponent<Image> ().maskable = false;
		for (i = 0; i < delConfirmPanel.GetComponentsInChildren<Image>().Length; i++) {
			delConfirmPanel.GetComponentsInChildren<Image>()[i].maskable = false;
		}
		for (i = 0; i < delConfirmPanel.GetComponentsInChildren<Text>().Length; i++) {
			delConfirmPanel.GetComponentsInChildren<Text>()[i].maskable = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	//指定并获得当前的id
	public void SetId(int idinput){
		id = idinput;
	}

	public int GetId(){
		return id;
	}


	public void onClickOpenLoadConfirmPanel(bool isClick){
		if (isClick) {
			loadConfirmPanel.GetComponent<PanelZoomEff> ().OpenPanel ();
			// Moving the panel under the save panel takes it out of this entry's hierarchy while
			// it is open.
			loadConfirmPanel.SetParent (GameObject.FindWithTag ("SavePanel").transform);
		}
	}

	public void onClickCloseLoadConfirmPanel(bool isClick){
		if (isClick) {
			// The panel goes back under this entry before ClosePanel, the reverse of the order
			// used when opening.
			loadConfirmPanel.SetParent (transform);
			loadConfirmPanel.GetComponent<PanelZoomEff> ().ClosePanel ();
		}
	}


	public void onClickOpenDelConfirmPanel(bool isClick){
		if (isClick) {
			delConfirmPanel.GetComponent<PanelZoomEff> ().OpenPanel ();
			delConfirmPanel.SetParent (GameObject.FindWithTag ("SavePanel").transform);
		}
	}

	public void onClickCloseDelConfirmPanel(bool isClick){
		if (isClick) {
			delConfirmPanel.SetParent (transform);
			delConfirmPanel.GetComponent<PanelZoomEff> ().ClosePanel ();
		}
	}


	public void onClickLoadSave(bool isClick){
		if (isClick) {
			// Sends the id last given to SetId, or 0 if SetId was never called.
			UIMenuBtnCollection.GetComponent<UIMenuBtnCtrl>().LoadSave(id);
		}
	}

	public void onClickDelSave(bool isClick){
		if (isClick) {
			UIMenuBtnCollection.GetComponent<UIMenuBtnCtrl>().DelSave(id);
		}
	}

}
