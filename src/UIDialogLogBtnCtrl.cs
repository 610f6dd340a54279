using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Paged dialogue history. Page 0 is always the newest page, and higher numbers go back in time.
/// </summary>
public class UIDialogLogBtnCtrl : MonoBehaviour {
    Transform UIDialogLog;
    Transform panelDialogLog;
    Transform btnPageUp;
    Transform btnPageDown;
    Transform textPageNoDisplay;
    Transform dataBase;
    int pageNo =0;
    /// <summary>
    /// Number of cuts shown on one log page. It must be above zero, because the page math divides
    /// by it.
    /// </summary>
    public int cutNoPerPage = 5;
    
    // Use this for initialization
    void Start () {
        UIDialogLog = GameObject.FindWithTag("UIDialogLog").transform;
        // The log is hidden by scaling it to zero instead of deactivating it, so the tag lookup
        // and the panel stay available.
        UIDialogLog.localScale = new Vector3(0, 0, 0);
        panelDialogLog = GameObject.FindWithTag("PanelDialogLog").transform;
        btnPageUp = GameObject.FindWithTag("BtnPageUp").transform;
        btnPageDown = GameObject.FindWithTag("BtnPageDown").transform;
        textPageNoDisplay = GameObject.FindWithTag("TextPageNoDisplay").transform;
        dataBase = GameObject.FindWithTag("DataBase").transform;
    }
    
    // Update is called once per frame
    void Update () {
	
	}


    // onclick for open log
    public void onClickForOpenLog(bool isClick)
    {
        if (isClick)
        {
            UIDialogLog.localScale = new Vector3(1, 1, 1);
            // Opening the log always jumps back to the newest page, whatever page was open last
            // time.
            LogTextShow(PageNoToNewest());
            // The display counts the other way from pageNo: page 0 shows as max/max, so the newest
            // page carries the highest number.
            LogPageNoDisplayInput(MaxPageNo() - pageNo, MaxPageNo());
        }
    }

    // onclick for close log
    public void onClickForCloseLog(bool isClick)
    {
        if (isClick)
        {
            UIDialogLog.localScale = new Vector3(0, 0, 0);

        }
    }



    // onclick for Page Up
    public void onClickForPageUp(bool isClick)
    {
        if (isClick)
        {
            LogTextShow(PageNoAdd(1));
            LogPageNoDisplayInput(MaxPageNo() - pageNo, MaxPageNo());
        }
    }

    // onclick for Page Down
    public void onClickForPageDown(bool isClick)
    {
        if (isClick)
        {
            LogTextShow(PageNoAdd(-1));
            LogPageNoDisplayInput(MaxPageNo() - pageNo, MaxPageNo());
        }
    }


    /// <summary>
    /// Moves by the given number of pages and clamps the result. Below zero becomes 0. Beyond the
    /// end, it becomes one less than MaxPageNo. For example, with cut 12 and 5 per page, the limit
    /// is 17/5 = 3, so an overshoot to page 3 or 4 becomes page 2.
    /// </summary>
    int PageNoAdd(int addPageNo)
    {
        pageNo += addPageNo;

        if (pageNo < 0)
        {
            pageNo = 0;
        }

        if ((pageNo * cutNoPerPage) > dataBase.GetComponent<DataLink>().GetCutNo())
        {
            pageNo = (dataBase.GetComponent<DataLink>().GetCutNo()+ cutNoPerPage) / cutNoPerPage - 1;
         }
     

        return pageNo;
    }

    int PageNoToNewest()
    {
        pageNo = 0;

        return pageNo;
    }

    int MaxPageNo()
    {
        // Integer division with one extra page's worth added. Cut 12 at 5 per page gives 17/5 = 3,
        // and cut 0 gives 1, so there is always at least one page.
        return (dataBase.GetComponent<DataLink>().GetCutNo()+cutNoPerPage)/ cutNoPerPage;

    }
    // Log Text Show
    void LogTextShow(int pageNoInput)
    {
       
        // GetLogCutInfo returns the first and last cut to show, followed by a code from 0 to 3
        // that says which paging buttons apply.
        int[] cutDisInfo = dataBase.GetComponent<DataLink>().GetLogCutInfo(pageNoInput,cutNoPerPage);

        // Code 1 disables Page Up, code 2 disables Page Down, and code 3 disables both. Any other
        // value leaves the buttons as they were.
        if (cutDisInfo[2] == 0)
        {
            btnPageUp.GetComponent<Button>().interactable = true;
            btnPageDown.GetComponent<Button>().interactable = true;
        }
        else if (cutDisInfo[2] == 1)
        {
            btnPageUp.GetComponent<Button>().interactable = false;
            btnPageDown.GetComponent<Button>().interactable = true;
        }
        else if (cutDisInfo[2] == 2)
        {
            btnPageUp.GetComponent<Button>().interactable = true;
            btnPageDown.GetComponent<Button>().interactable = false;
        }
        else if (cutDisInfo[2] == 3)
        {
            btnPageUp.GetComponent<Button>().interactable = false;
            btnPageDown.GetComponent<Button>().interactable = false;
        }

        LogTextInput(dataBase.GetComponent<DataLink>().GetLogText(cutDisInfo[0], cutDisInfo[1]));
    }


    void LogTextInput(string logText)
    {
            panelDialogLog.GetComponent<Text>().text = logText; 
    }


    // Show now Page no & Max page no
    void LogPageNoDisplayInput(int pageNoNow,int maxPageNo)
    {
        textPageNoDisplay.GetComponent<Text>().text = pageNoNow.ToString() + "/"+maxPageNo.ToString();

    }

}
