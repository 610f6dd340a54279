/*
 * Gives a hover zone a collider matching its rect, and on mouse enter and exit switches the
 * parent's Image between a sprite and the "_en" sprite of the same name loaded from image/UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnZoneCtrl : MonoBehaviour
{
    private Image btnParentImageInfo;
    // Use this for initialization
    void Start()
    {
        btnParentImageInfo = transform.parent.GetComponent<Image>();
        if (gameObject.GetComponent<BoxCollider2D>() == null)
        {
            gameObject.AddComponent<BoxCollider2D>();
        }
        // The collider is what lets Unity send the OnMouse events here, and sizing it from
        // sizeDelta makes it cover the rect.
        GetComponent<BoxCollider2D>().size = GetComponent<RectTransform>().sizeDelta;
        
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnMouseEnter()
    {
        string nameInfo = btnParentImageInfo.sprite.name;
        string btnChangeInfo = nameInfo + "_en";
        btnParentImageInfo.sprite = Resources.Load("image/UI/" + btnChangeInfo, typeof(Sprite)) as Sprite;
    }
    private void OnMouseOver()
    {

    }
    private void OnMouseExit()
    {
        string nameInfo = btnParentImageInfo.sprite.name;
        // Strips the last three characters to undo the "_en" added on enter, so "UI_btn_play_en"
        // becomes "UI_btn_play" again.
        string btnChangeInfo = nameInfo.Substring(0, nameInfo.Length - 3);
        btnParentImageInfo.sprite = Resources.Load("image/UI/" + btnChangeInfo, typeof(Sprite)) as Sprite;
    }
    private void OnMouseDown()
    {

    }
    
}
