/*
 * Turns a Button into a two-state play/pause toggle: each click flips isOn, swaps the Button's
 * highlighted and pressed sprites between the pause and play "_en" sprites, and sets its Image's
 * base sprite to the matching pause or play sprite, all loaded from Resources.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class BtnAutoModeCtrl : MonoBehaviour
{
    /// <summary>
    /// Copy of the Button's SpriteState taken in Start; because SpriteState is a struct, edits only
    /// reach the Button when it is assigned back.
    /// </summary>
    private SpriteState btnSprite;
    private bool isOn=false;
    // Use this for initialization
    void Start()
    {
        btnSprite = GetComponent<Button>().spriteState;
        GetComponent<Button>().onClick.AddListener(()=> { AutoModeOn(); });

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void AutoModeOn()
    {
        // isOn starts false, so the first click shows the pause sprites.
        isOn =!isOn;
        if (isOn)
        {
            btnSprite.highlightedSprite = Resources.Load("image/UI/UI_btn_pause_en", typeof(Sprite)) as Sprite;
            btnSprite.pressedSprite = Resources.Load("image/UI/UI_btn_pause_en", typeof(Sprite)) as Sprite;
            GetComponent<Button>().spriteState = btnSprite;
            // Disabling and re-enabling the Button makes it redraw its current state with the new
            // sprites instead of waiting for the pointer to move.
            GetComponent<Button>().enabled = false;
            GetComponent<Button>().enabled = true;
            GetComponent<Image>().sprite = Resources.Load("image/UI/UI_btn_pause", typeof(Sprite)) as Sprite;
        }
        else
        {
            btnSprite.highlightedSprite = Resources.Load("image/UI/UI_btn_play_en", typeof(Sprite)) as Sprite;
            btnSprite.pressedSprite = Resources.Load("image/UI/UI_btn_play_en", typeof(Sprite)) as Sprite;
            GetComponent<Button>().spriteState = btnSprite;
            GetComponent<Button>().enabled = false;
            GetComponent<Button>().enabled = true;
            GetComponent<Image>().sprite = Resources.Load("image/UI/UI_btn_play", typeof(Sprite)) as Sprite;
        }
    }
}
