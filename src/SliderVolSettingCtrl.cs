/*
 * Binds a volume Slider to a setting in SysSettingLink keyed by its GameObject name. One tenth of
 * the value goes to the AudioSource that is the slider's first persistent onValueChanged target.
 * Each change stores the value, updates the label and plays a test clip at the new volume.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SliderVolSettingCtrl : MonoBehaviour
{

    private Transform dataBase;
    private Slider slider;
    private string sliderFunction;

    private AudioClip volTestClip;
    private AudioSource sliderTarget;

    private Text buttonText;
    private string buttonTag;

    // Use this for initialization
    void Start()
    {
        dataBase = GameObject.FindWithTag("DataBase").transform;
        slider = GetComponent<Slider>();

        sliderFunction = gameObject.name;
        slider.value = dataBase.GetComponent<SysSettingLink>().GetSysInfoByName(sliderFunction);
        slider.onValueChanged.AddListener((float a) => { WhenValueChanges(); });

        sliderTarget = slider.onValueChanged.GetPersistentTarget(0) as AudioSource;
        // Dividing by 10 turns a stored 7 into volume 0.7 and the label suffix "(0.7)".
        sliderTarget.volume = slider.value/10;

        volTestClip = Resources.Load("Sound/UISE/UI_VolTest") as AudioClip;

        buttonText = GetComponentInChildren<Text>();
        buttonTag = buttonText.text;
        buttonText.text = buttonTag + "("+(slider.value/10).ToString()+")";
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void WhenValueChanges()
    {
        // The int cast truncates, so a non-whole slider value such as 6.5 is stored as 6.
        dataBase.GetComponent<SysSettingLink>().UpdateSysInfoByName(sliderFunction, (int)slider.value);
        buttonText.text = buttonTag +"("+ (slider.value/10).ToString()+")";

        sliderTarget.volume = slider.value / 10;
        sliderTarget.PlayOneShot(volTestClip, sliderTarget.volume);
    }
}
