/*
 * Binds a Slider to a setting in SysSettingLink keyed by the slider's GameObject name: the value
 * is loaded in Start, written back as an int on each change, and shown after the label's original
 * text with a "字/s" suffix.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SliderTextSettingCtrl : MonoBehaviour
{

    private Transform dataBase;
    private Slider slider;
    private string sliderFunction;
    private Text buttonText;
    private string buttonTag;

    // Use this for initialization
    void Start()
    {
        dataBase = GameObject.FindWithTag("DataBase").transform;
        slider = GetComponent<Slider>();

        sliderFunction = gameObject.name;
        slider.value = dataBase.GetComponent<SysSettingLink>().GetSysInfoByName(sliderFunction);
        // The listener is added after the stored value is applied, so loading it does not write it
        // straight back; the int cast on save truncates, so 6.5 is stored as 6.
        slider.onValueChanged.AddListener((float a) => { WhenValueChanges(); });

        buttonText = GetComponentInChildren<Text>();
        buttonTag = buttonText.text;
        buttonText.text = buttonTag + "(" + slider.value.ToString()+"字/s)";
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void WhenValueChanges()
    {
        dataBase.GetComponent<SysSettingLink>().UpdateSysInfoByName(sliderFunction, (int)slider.value);
        buttonText.text = buttonTag +"("+ slider.value.ToString()+"字/s)";
    }
}
