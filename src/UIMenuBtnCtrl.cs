/*
 * Handles menu button presses. At start it finds the menu, save, setting and reset-confirm panels,
 * the save grid and the data object by tag, then opens or closes panels through their
 * PanelZoomEff. Save actions go to the UserIOLink on the data object, and each add, delete or
 * opening of the save panel rereads the save list into the grid. Loading a save, loading the
 * achieved data or resetting hands a cutNo to DataTransfer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIMenuBtnCtrl : MonoBehaviour {

	// 代表整个菜单的大Panel，在开始时载入，并用于打开和关闭
	private Transform menuPanel;
	private Transform savePanel;
	private Transform settingPanel;
	private Transform resetConfirmPanel;
	private Transform dataBase;
	private Transform saveGrid;
	private Transform savePanelScrollbar;
	/// <summary>
	/// Holds the last list read from UserIOLink; each UpdateSaveList replaces it.
	/// </summary>
	private List<SaveInfo> saveInfo = new List<SaveInfo>();

	// Use this for initialization
	void Start () {
		menuPanel = GameObject.FindWithTag ("MenuPanel").transform;
		savePanel = GameObject.FindWithTag ("SavePanel").transform;
		settingPanel = GameObject.FindWithTag ("SettingPanel").transform;
		resetConfirmPanel = GameObject.FindWithTag ("ResetConfirmPanel").transform;
		dataBase = GameObject.FindWithTag ("DataBase").transform;
		saveGrid = GameObject.FindWithTag ("SaveGrid").transform;
		savePanelScrollbar = GameObject.FindWithTag ("SavePanelScrollbar").transform;
		UpdateSaveList ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void UpdateSaveList(){
		saveInfo = dataBase.GetComponent<UserIOLink> ().GetSaveInfo ();
		saveGrid.GetComponent<GridCtrl> ().SetSaveGridData (saveInfo);
		// Invoke delays the scrollbar reset by 0.15 s, so it runs after the grid update instead of
		// in the same frame.
		Invoke ("UpdateScrollbarForSaveList",0.15f);
	}

	// 将滑动条滑到底部
	void UpdateScrollbarForSaveList(){
		savePanelScrollbar.GetComponent<Scrollbar> ().value = 1.0f;
	}


	/// <summary>
	/// Each handler acts only when isClick is true; a call with false does nothing.
	/// </summary>
	public void onClickForOpenMenu(bool isClick){
		//打开菜单界面
		if (isClick) {
			menuPanel.GetComponent<PanelZoomEff> ().OpenPanel ();
		}
	}

	public void onClickForCloseMenu(bool isClick){
		//关闭菜单界面
		if (isClick) {
			menuPanel.GetComponent<PanelZoomEff> ().ClosePanel ();
		}
	}

	public void onClickOpenSavePanel(bool isClick){
		//在打开存档界面的同时刷新制定存档信息
		if (isClick) {
			// Refreshing first means the panel opens with the list as UserIOLink holds it now.
			UpdateSaveList ();
			savePanel.GetComponent<PanelZoomEff> ().OpenPanel ();
		}
	}

	public void onClickCloseSavePanel(bool isClick){
		if (isClick) {
			savePanel.GetComponent<PanelZoomEff> ().ClosePanel ();
		}
	}

	public void onClickAddSave(bool isClick){
		//添加新存档
		if (isClick) {
			dataBase.GetComponent<UserIOLink> ().AddSaveInfo ();
			UpdateSaveList ();
		}
	}

	//删除指定存档，存档内容由传送的参数决定
	public void DelSave(int id){
		dataBase.GetComponent<UserIOLink> ().DelSaveInfo (id);
		UpdateSaveList ();
	}

	//载入指定存档，存档内容由传送的参数决定
	public void LoadSave(int id){
		// This only hands the returned cutNo to DataTransfer; no panel is opened or closed here.
		int cutNo = dataBase.GetComponent<UserIOLink> ().LoadSaveInfo(id);
		dataBase.GetComponent<DataTransfer> ().SetCutNoForTransfer (cutNo);
	}

	//载入后日汇总内容
	public void LoadAchieve(){
		int cutNo = dataBase.GetComponent<UserIOLink> ().GetAchievedInfo ();
		dataBase.GetComponent<DataTransfer> ().SetCutNoForTransfer (cutNo);
	}

	public void onClickForOpenSettingPanel(bool isClick){
		if (isClick) {
			settingPanel.GetComponent<PanelZoomEff> ().OpenPanel ();
		}
	}

	public void onClickForCloseSettingPanel(bool isClick){
		if (isClick) {
			settingPanel.GetComponent<PanelZoomEff> ().ClosePanel ();
		}
	}

	public void onClickOpenResetConfirmPanel(bool isClick){
		if (isClick) {
			resetConfirmPanel.GetComponent<PanelZoomEff> ().OpenPanel ();
		}
	}

	public void onClickCloseResetConfirmPanel(bool isClick){
		if (isClick) {
			resetConfirmPanel.GetComponent<PanelZoomEff> ().ClosePanel ();
		}
	}

	// 删除整个数据库并且重载游戏
	public void onClickForResetDataBase(bool isClick){
		if (isClick) {
			// The reset runs first, then 0 is handed to DataTransfer as the cutNo.
			dataBase.GetComponent<DataLink>().ResetDataBase();
			dataBase.GetComponent<DataTransfer>().SetCutNoForTransfer(0);
		}
	}
}
