/*
 * Keeps the current cut number for a scenario database and serves that cut's data to other
 * components. Awake opens a DataService and takes the starting cut from the sibling DataTransfer
 * component, or from testCutNo when it is positive. It also sets the upper bound from the database
 * row count. CutNoAdd and SetCutNo move the cut while clamping it to 0..maxCutNo, and every Get
 * and GetLast accessor passes the current CutNo to the matching DataService query. GetLogCutInfo
 * and GetLogText together produce paged history text ending at the current cut.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DataLink : MonoBehaviour {

	/// <summary>
	/// Created in Awake; every query below goes through it, so no accessor may run before Awake.
	/// </summary>
	private DataService ds;
	private int CutNo;
	private int maxCutNo;
	private string LogText;

	/// <summary>
	/// Set in the Inspector: any value above zero replaces the transferred starting cut.
	/// </summary>
	public int testCutNo;

	// Use this for initialization
	void Awake () {
		LinkDataBase();
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void LinkDataBase()
	{
		ds = new DataService(DataBasePathDefine.DATA_BASE_NAME);
		CutNo = GetComponent<DataTransfer>().GetCutNoTransfered();
		// Clears the saved "CutNo" preference once the transferred value has been taken.
		PlayerPrefs.DeleteKey ("CutNo");
		if(testCutNo > 0)
		{
			CutNo = testCutNo;
		}
		// The highest valid index is rows minus one; an empty table gives -1, which is raised to 0
		// below.
		maxCutNo = ds.GetRowNum() - 1;
		if(maxCutNo < 0)
		{
			maxCutNo = 0;
		}
	}

	public void ResetDataBase()
	{
		ds.ResetDataBase(DataBasePathDefine.DATA_BASE_NAME);
	}

	/// <summary>
	/// Moves relative to the current cut and clamps into 0..maxCutNo, e.g. CutNo 8, maxCutNo 10,
	/// addNum 5 gives 10.
	/// </summary>
	public int CutNoAdd(int addNum)
	{
		CutNo += addNum;
		if(CutNo < 0)
		{
			CutNo = 0;
		}
		if(CutNo > maxCutNo)
		{
			CutNo = maxCutNo;
		}

		return CutNo;
	}

	/// <summary>
	/// Same clamp as CutNoAdd, but sets an absolute position.
	/// </summary>
	public int SetCutNo(int LoadCutNo)
	{
		CutNo = LoadCutNo;
		
		if(CutNo < 0)
		{
			CutNo = 0;
		}
		if(CutNo > maxCutNo)
		{
			CutNo = maxCutNo;
		}
		
		return CutNo;
	}

	public int GetCutNo()
	{
		return CutNo;
	}

	public int GetMaxCutNo()
	{
		return maxCutNo;
	}

	/// <summary>
	/// Returns {first cut, last cut, flag} for log page pageNo, counted back from the current cut.
	/// Flag 1 means the page reaches cut 0, 2 means it reaches the current cut, and 3 means both.
	/// Example with CutNo 25 and 10 per page: page 0 gives {16,25,2}, page 1 gives {6,15,0}, page 2
	/// gives {0,5,1}.
	/// </summary>
	public int[] GetLogCutInfo(int pageNo, int cutNoPerPage)
	{
		int[] LogCutInfo = new int[3];
		// The inputs are reset only when both are out of range at once.
		if(pageNo < 0 && cutNoPerPage < 1)
		{
			Debug.Log("Dialog Log Page calc ERROR");
			pageNo = 0;
			cutNoPerPage = 1;
		}

		LogCutInfo[1] = CutNo - (pageNo * cutNoPerPage);
		if(LogCutInfo[1] <= 0)
		{
			LogCutInfo[1] = 0;
		}
		LogCutInfo[0] = LogCutInfo[1] - cutNoPerPage + 1;
		LogCutInfo[2] = 0;
		if(LogCutInfo[0] <= 0)
		{
			LogCutInfo[0] = 0;
			LogCutInfo[2] = 1;
		}
		// Checked after the flag-1 test, so flag 2 overwrites it; the next test sets flag 3 when
		// the page spans every cut, e.g. CutNo 5, 10 per page, page 0 gives {0,5,3}.
		if(LogCutInfo[1] >= CutNo)
		{
			LogCutInfo[1] = CutNo;
			LogCutInfo[2] = 2;
		}
		if(LogCutInfo[0] == 0 && LogCutInfo[1] == CutNo)
		{
			LogCutInfo[2] = 3;
		}
		return LogCutInfo;
	}

	/// <summary>
	/// Concatenates each cut's name and dialog text, in the order ds returns them from startCutNo
	/// to endCutNo; the result is an empty string when ds returns no cuts.
	/// </summary>
	public string GetLogText(int startCutNo , int endCutNo)
	{
		LogText = string.Empty;
		
		foreach (directorText cut in ds.GetCutTextFromStartToEnd(startCutNo , endCutNo))
		{
			LogText += cut.SelNameAndDialogToString();
		}

		return LogText;
	}

	/// <summary>
	/// Reads only the name from the current cut's text row; GetDialText makes a second query for
	/// the dialog.
	/// </summary>
	public string GetCharaName()
	{
		return ds.GetCutText(CutNo).name;
	}

	public string GetDialText()
	{
		return ds.GetCutText(CutNo).dialog;
	}

	/// <summary>
	/// Each Get accessor asks ds for that element at CutNo, and each GetLast accessor calls the
	/// matching GetLast query on ds with the same CutNo.
	/// </summary>
	public directorBackGround GetBackground()
	{
		return ds.GetCutBackGround(CutNo);
	}

	public directorBackGround GetLastBackground()
	{
		return ds.GetLastCutBackGround(CutNo);
	}

	public directorEffBGShade GetEffBGShade()
	{
		return ds.GetCutEffBGShade(CutNo);
	}

	public directorEffBGShade GetLastEffBGShade()
	{
		return ds.GetLastCutEffBGShade(CutNo);
	}

	public directorEffFGShade GetEffFGShade()
	{
		return ds.GetCutEffFGShade(CutNo);
	}

	public directorEffFGShade GetLastEffFGShade()
	{
		return ds.GetLastCutEffFGShade(CutNo);
	}

	public directorEffCG GetEffCG()
	{
		return ds.GetCutEffCG(CutNo);
	}

	public directorEffCG GetLastEffCG()
	{
		return ds.GetLastCutEffCG(CutNo);
	}

	public directorEffMov GetEffMov()
	{
		return ds.GetCutEffMov(CutNo);
	}

	public directorEffMov GetLastEffMov()
	{
		return ds.GetLastCutEffMov(CutNo);
	}

	public directorFullScreenMov GetFullScreenMov()
	{
		return ds.GetCutFullScreenMov(CutNo);
	}

	public directorFullScreenMov GetLastFullScreenMov()
	{
		return ds.GetLastCutFullScreenMov(CutNo);
	}

	public directorEffParticle GetEffParticle()
	{
		return ds.GetCutEffParticle(CutNo);
	}

	public directorEffParticle GetLastEffParticle()
	{
		return ds.GetLastCutEffParticle(CutNo);
	}

	public directorSEBGM GetSEBGM()
	{
		return ds.GetCutSEBGM(CutNo);
	}

	public directorSEBGM GetLastSEBGM()
	{
		return ds.GetLastCutSEBGM(CutNo);
	}

	public directorSEEff GetSEEff()
	{
		return ds.GetCutSEEff(CutNo);
	}

	public directorSEEff GetLastSEEff()
	{
		return ds.GetLastCutSEEff(CutNo);
	}

	public directorCamera GetCamera()
	{
		return ds.GetCutCamera(CutNo);
	}

	public directorCamera GetLastCamera()
	{
		return ds.GetLastCutCamera(CutNo);
	}

	public directorShake GetShake()
	{
		return ds.GetCutShake(CutNo);
	}

	public directorShake GetLastShake()
	{
		return ds.GetLastCutShake(CutNo);
	}

	public directorL2Dseni GetL2Dseni()
	{
		return ds.GetCutL2Dseni(CutNo);
	}

	public directorL2Dseni GetLastL2Dseni()
	{
		return ds.GetLastCutL2Dseni(CutNo);
	}

	public directorL2Dmori GetL2Dmori()
	{
		return ds.GetCutL2Dmori(CutNo);
	}

	public directorL2Dmori GetLastL2Dmori()
	{
		return ds.GetLastCutL2Dmori(CutNo);
	}

	public directorL2Dliya GetL2Dliya()
	{
		return ds.GetCutL2Dliya(CutNo);
	}

	public directorL2Dliya GetLastL2Dliya()
	{
		return ds.GetLastCutL2Dliya(CutNo);
	}

	public directorL2Dciny GetL2Dciny()
	{
		return ds.GetCutL2Dciny(CutNo);
	}

	public directorL2Dciny GetLastL2Dciny()
	{
		return ds.GetLastCutL2Dciny(CutNo);
	}
}
