using UnityEngine;

public class SysSettingLink : MonoBehaviour {

	private DataService ds;
	private Transform dataBase;

	// Use this for initialization
	void Awake () {
		LinkSysBase ();
	}

	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Runs in Awake so that settings can be read from any Start method.
	/// </summary>
	private void LinkSysBase(){
		dataBase = GameObject.FindWithTag ("DataBase").transform;
		// Must match the file name used by UserIOLink, or settings and saves end up in separate
		// databases.
		ds = new DataService (DataBasePathDefine.DATA_BASE_NAME);
		ds.CreateSysDB ();
	}

	/// <summary>
	/// Settings are looked up by name, so sysName is the real key and id is only the row id.
	/// </summary>
	public int GetSysInfoByName(string sysName){
		return ds.GetSysInfo(sysName);
	}

	public void UpdateSysInfoByName(string sysName, int setValue){
		ds.UpdateSysInfo (sysName, setValue);
	}

}
