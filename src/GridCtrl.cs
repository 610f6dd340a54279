/*
 * Rebuilds a grid of save entries from a list of SaveInfo. Each call destroys the existing child
 * buttons, clones the object tagged "SaveBtn" once per entry, labels the clone and hands it the
 * entry's id. It then resizes its own RectTransform from the GridLayoutGroup's cell size, spacing
 * and padding so the content fits. SetSaveGridData lays entries out in one column, while
 * SetCGGridData uses rows of four and a different label.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GridCtrl : MonoBehaviour
{

    private int buttonNum;
    private Vector2 buttonSize;
    private Vector2 spacingPadding;
    private int itemInfo;
    private string buttonImagePath;
    
    private string buttonText;

    private float gridOriY;
    private float gridMarginTop;
    private float gridMarginBottom;
    private float gridMarginLeft;
    private float gridMarginRight;

    private float gridWidth;
    private float gridHeight;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }


    public void SetSaveGridData(List<SaveInfo> infoList)
    {

        //destroy the old save button
        int oldBtnNum = 0;
        // Destroy is deferred to the end of the frame, so childCount does not drop during this
        // loop, and oldBtnNum ends equal to the old child count.
        for (oldBtnNum = 0; oldBtnNum < gameObject.transform.childCount; oldBtnNum++)
        {
            GameObject btnObj = gameObject.transform.GetChild(oldBtnNum).gameObject;
            Destroy(btnObj);
        }

        //Add a new save button
        for (int i = 0; i < infoList.Count; i++)
        {
            //Get infomation which should be displayed
            itemInfo = infoList[i].SaveCutNo;
            buttonText = "章节1：序章 第" + itemInfo.ToString() + "段 " +
                infoList[i].TimeStamp.ToString();

            //Instantiate and add to the grid
            GameObject tempSaveBtn = Instantiate(GameObject.FindWithTag("SaveBtn")) as GameObject;
            tempSaveBtn.GetComponentInChildren<Text>().text = buttonText;
            tempSaveBtn.transform.SetParent(gameObject.transform, false);
            tempSaveBtn.name = "SaveBtn_" + infoList[i].id.ToString();
            tempSaveBtn.GetComponent<UISavBtnCtrl>().SetId(infoList[i].id);
        }
        // The destroyed children are still counted at this point, so subtracting oldBtnNum leaves
        // only the ones just added: 3 old and 5 new give 8 - 3 = 5.
        buttonNum = gameObject.transform.childCount - oldBtnNum;

        //Get Params
        buttonSize = GetComponent<GridLayoutGroup>().cellSize;
        spacingPadding = GetComponent<GridLayoutGroup>().spacing;
        gridMarginTop = GetComponent<GridLayoutGroup>().padding.top;
        gridMarginBottom = GetComponent<GridLayoutGroup>().padding.bottom;
        gridMarginLeft = GetComponent<GridLayoutGroup>().padding.left;
        gridMarginRight = GetComponent<GridLayoutGroup>().padding.right;
        // Width is one cell plus side padding, and height stacks the cells with spacing between
        // them: 3 entries with 50-high cells, 5 spacing and 10 top and bottom padding give 150 +
        // 10 + 20 = 180.
        gridWidth = buttonSize.x + gridMarginLeft + gridMarginRight;
        gridHeight = buttonNum * buttonSize.y + (buttonNum - 1) * spacingPadding.y +
                                                gridMarginTop + gridMarginBottom;
        //Set Grid Em
        GetComponent<RectTransform>().sizeDelta = new Vector2(gridWidth, gridHeight);


    }

    public void SetCGGridData(List<SaveInfo> infoList)
    {

        //destroy the old save button
        int oldBtnNum = 0;
        for (oldBtnNum = 0; oldBtnNum < gameObject.transform.childCount; oldBtnNum++)
        {
            GameObject btnObj = gameObject.transform.GetChild(oldBtnNum).gameObject;
            Destroy(btnObj);
        }

        //Add a new save button
        for (int i = 0; i < infoList.Count; i++)
        {
            //Get infomation which should be displayed
            itemInfo = infoList[i].SaveCutNo;
            buttonText = infoList[i].id.ToString() +" "+ itemInfo.ToString() + " " + 
                infoList[i].TimeStamp.ToString();

            //Instantiate and add to the grid
            GameObject tempSaveBtn = Instantiate(GameObject.FindWithTag("SaveBtn")) as GameObject;
            tempSaveBtn.GetComponentInChildren<Text>().text = buttonText;
            tempSaveBtn.transform.SetParent(gameObject.transform, false);
            tempSaveBtn.name = "SaveBtn_" + infoList[i].id.ToString();
            tempSaveBtn.GetComponent<UISavBtnCtrl>().SetId(infoList[i].id);
        }
        buttonNum = gameObject.transform.childCount - oldBtnNum;

        //Get Params
        buttonSize = GetComponent<GridLayoutGroup>().cellSize;
        spacingPadding = GetComponent<GridLayoutGroup>().spacing;
        gridMarginTop = GetComponent<GridLayoutGroup>().padding.top;
        gridMarginBottom = GetComponent<GridLayoutGroup>().padding.bottom;
        gridMarginLeft = GetComponent<GridLayoutGroup>().padding.left;
        gridMarginRight = GetComponent<GridLayoutGroup>().padding.right;
        
        //Get btnLine, btnLine=4 for the single line
        int btnLine = 4;
        // Rounds up to whole rows of four: 5 buttons give (5 + 3) / 4 = 2 rows, 8 also give 2, and
        // 9 give 3.
        int btnCol = (buttonNum + 3) / btnLine;
        // Width always spans four cells and three gaps, even with fewer than four entries; height
        // uses the row count, so 2 rows of 100-high cells with 10 spacing and 20 padding on each
        // side give 200 + 10 + 40 = 250.
        gridWidth = btnLine * buttonSize.x + (btnLine - 1) * spacingPadding.x +
                                                gridMarginLeft + gridMarginRight;
        gridHeight = btnCol * buttonSize.y + (btnCol - 1) * spacingPadding.y +
                                                gridMarginTop + gridMarginBottom;
        
        //Set Grid Em
        GetComponent<RectTransform>().sizeDelta = new Vector2(gridWidth, gridHeight);


    }
}
