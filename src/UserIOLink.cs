/*
 * MonoBehaviour that connects the scene to save data held in SQLite. Awake finds the object tagged
 * "DataBase", opens a DataService on the shared database name and calls CreateSaveDB, so every
 * public method depends on Awake having run first. New saves and achievement records take the
 * current cut number from that object's DataLink component. Loads, deletes and queries go straight
 * to the DataService.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UserIOLink : MonoBehaviour {


	private DataService ds;
	private Transform dataBase;
	/// <summary>
	/// Reused buffer for GetSaveInfo results, owned by this component.
	/// </summary>
	private List<SaveInfo> saveInfo = new List<SaveInfo>();

	// Use this for initialization
	void Awake () {
		LinkSaveBase ();
	}

	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {

	}

	private void LinkSaveBase(){
		dataBase = GameObject.FindWithTag ("DataBase").transform;
		ds = new DataService (DataBasePathDefine.DATA_BASE_NAME);
		ds.CreateSaveDB ();
	}

	public void AddSaveInfo(){
		SaveInfo si = ds.CreateSaveInfo (dataBase.GetComponent<DataLink> ().GetCutNo ());
		// An id below 1 is taken as a failed insert; it is only logged, not thrown or retried.
		if (si.id < 1) {
			Debug.Log ("Add SaveInfo Err in UserIOLink.cs");
		}
	}

	public int LoadSaveInfo(int Id){
		// Ids below 1 are clamped to 1, so a bad id loads the first row's cut number instead of
		// failing.
		if (Id < 1) {
			Id = 1;
			Debug.Log ("Del SaveInfo Err in UserIOLink.cs");
		}

		return ds.LoadSaveInfo (Id).SaveCutNo;
	}

	public void DelSaveInfo(int Id){
		// Ids below 1 are clamped to 1, so a bad id deletes row 1.
		if (Id < 1) {
			Id = 1;
			Debug.Log ("Del SaveInfo Err in UserIOLink.cs");
		}
		ds.DeleteSaveInfo (Id);
	}


	public void AddAchievedInfo(){
		ds.CreateAchievedInfo(dataBase.GetComponent<DataLink> ().GetCutNo ());
	}

	public int GetAchievedInfo(){
		return ds.GetAchievedInfo ().AchievedNo;
	}



	public List<SaveInfo> GetSaveInfo(){
		// The same list is cleared and refilled on each call, so a list returned earlier changes
		// under its holder the next time this runs.
		saveInfo.Clear ();

		foreach (SaveInfo si in ds.GetSaveInfo ()) {
			saveInfo.Add (si);
		}
		return saveInfo;
	}

}
