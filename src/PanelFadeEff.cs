/*
 * Shows and hides a pop-up panel by fading all of its Images and switching its scale between
 * (1,0,0) and (1,1,1). OpenPanel and ClosePanel only set request flags. FixedUpdate then starts
 * the fade and schedules OpenPanelFin or ClosePanelFin after timeFactor seconds, and those commit
 * the result in isPanelEn. While the panel is open, its collider tracks whether the mouse is over
 * it, and a left click elsewhere closes it; meanwhile a collider on its parent or an ancestor is
 * disabled.
 */
using UnityEngine;

public class PanelFadeEff : MonoBehaviour
{
    private Transform iniParent;
    private float timeFactor = 0.15f;

    private bool isMouseOnPanel = false;
    private bool isPanelMoveInEn = false;
    private bool isPanelMoveOutEn = false;
    private bool isPanelEn = false;
    

    private Vector3 iniPanelLocScale;
    private Vector3 endPanelLocScale;
    private Vector3 velocityPanel;
    private Vector3 iniVelocityPanel = new Vector3(1,0,0);

    // Use this for initialization
    void Start()
    {
        if (gameObject.GetComponent<BoxCollider2D>() == null)
        {
            gameObject.AddComponent<BoxCollider2D>();
        }
        GetComponent<BoxCollider2D>().size = GetComponent<RectTransform>().sizeDelta;
        //调整偏移的像素差 
        //return pivot The pivot point of the RectTransform in the x and y directions with (0,0) representing the lower left corner andn (1,1) representing the upper right corner
        Vector2 pivotInfo = GetComponent<RectTransform>().pivot;
        // A BoxCollider2D is centred on the transform's origin, so when the pivot sits at the
        // bottom edge the collider is shifted up by half its height to cover the rect.
        if (Mathf.Abs(pivotInfo.y) < 0.01f)
        {
            GetComponent<BoxCollider2D>().offset = new Vector2(0, GetComponent<BoxCollider2D>().size.y/2);
        }


        for (int i = 0; i < GetComponentsInChildren<UnityEngine.UI.Image>().Length;i ++)
        {
            // A zero duration hides the images at once, so the panel starts out invisible as well
            // as flat.
            GetComponentsInChildren<UnityEngine.UI.Image>()[i].CrossFadeAlpha(0, 0, true);
        }
        GetComponent<UnityEngine.UI.Image>().CrossFadeAlpha(0, 0, true);

        iniPanelLocScale = new Vector3(1, 0, 0);
        endPanelLocScale = new Vector3(1, 1, 1);
        velocityPanel = iniVelocityPanel;
        GetComponent<BoxCollider2D>().enabled = false;
        transform.localScale = iniPanelLocScale;
        iniParent = transform.parent;
    }

    // Update is called once per frame
    void Update()
    {
        // The check needs both the collider enabled and isPanelEn set, so clicks made while the
        // panel fades in or out are ignored.
        if (Input.GetMouseButtonDown(0) && !isMouseOnPanel && GetComponent<BoxCollider2D>().enabled && isPanelEn)
        {
            ClosePanel();//当点击鼠标按键，并且鼠标不在面板范围内的时候，关闭面板
        }
    }

    private void FixedUpdate()
    {
        // The fade and Invoke are queued once; the steps until OpenPanelFin sets isPanelEn wait for it.
        if (isPanelMoveInEn && !isPanelEn && !IsInvoking("OpenPanelFin"))
        {
            for (int i = 0; i < GetComponentsInChildren<UnityEngine.UI.Image>().Length; i++)
            {
                GetComponentsInChildren<UnityEngine.UI.Image>()[i].CrossFadeAlpha(1, timeFactor, false);
            }
            GetComponent<UnityEngine.UI.Image>().CrossFadeAlpha(1, timeFactor, false);
            transform.localScale =  endPanelLocScale;
            Invoke("OpenPanelFin", timeFactor);
        }
        // Closing can start only after OpenPanelFin has set isPanelEn; the collider is switched
        // off at once, so the mouse flags stop changing during the fade.
        if (isPanelMoveOutEn && isPanelEn && !IsInvoking("ClosePanelFin"))
        {
            for (int i = 0; i < GetComponentsInChildren<UnityEngine.UI.Image>().Length; i++)
            {
                GetComponentsInChildren<UnityEngine.UI.Image>()[i].CrossFadeAlpha(0, timeFactor, false);
            }
            GetComponent<UnityEngine.UI.Image>().CrossFadeAlpha(0, timeFactor, false);
            GetComponent<BoxCollider2D>().enabled = false;
            Invoke("ClosePanelFin", timeFactor);
        }

    }

    //-------Okay, Collider trigger--------
    private void OnMouseEnter()
    {
        isMouseOnPanel = true;
    }
    private void OnMouseOver()
    {
        isMouseOnPanel = true;
    }
    private void OnMouseExit()
    {
        isMouseOnPanel = false;
    }


    //Open the panel
    public void OpenPanel()
    {
        isPanelMoveInEn = true;
        isPanelMoveOutEn = false;
        SetParentPanelHold(true);

    }
    private void OpenPanelFin()
    {
        GetComponent<BoxCollider2D>().enabled = true;
        transform.localScale = endPanelLocScale;

        isPanelMoveInEn = false;
        isPanelEn = true;
        velocityPanel = iniVelocityPanel;
    }

    //Close the panel
    public void ClosePanel()
    {
        isPanelMoveInEn = false;
        isPanelMoveOutEn = true;

        SetParentPanelHold(false);
    }
    private void ClosePanelFin()
    {
        // Flattening the height back to zero restores the state set in Start, so the next open
        // begins from the same scale.
        transform.localScale = iniPanelLocScale;
        isPanelMoveOutEn = false;
        isPanelEn = false;

        velocityPanel = iniVelocityPanel;
        if (iniParent != null) { transform.SetParent(iniParent); }
        
    }
    public bool GetPanelEnState()
    {
        return isPanelEn;
    }

    /// <summary>
    /// Looks for a BoxCollider2D on the parent or its ancestors and disables it while the panel is
    /// open (isEnable true), then re-enables it on close.
    /// </summary>
    private void SetParentPanelHold(bool isEnable)
    {
        //Set the Parent of the moving panel,inactive it
        if (transform.parent.GetComponentInParent<BoxCollider2D>() != null)
        {
            transform.parent.GetComponentInParent<BoxCollider2D>().enabled = !isEnable;
        }
    }
}
