/*
 * Loads the saved resolution index and full-screen flag from the SysSettingLink component on the
 * object tagged DataBase, shows them on the child Toggle and Dropdown, and applies them to the
 * screen. Both public setters store each change through that component before applying it, so they
 * need Start to have found dataBase first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ResolutionSetting : MonoBehaviour
{
    Transform dataBase;
    bool FullScreenEn;
    int ResolutionIdx;

    // Start is called before the first frame update
    void Start()
    {
        dataBase = GameObject.FindWithTag("DataBase").transform;
        ResolutionIdx = dataBase.GetComponent<SysSettingLink>().GetSysInfoByName("ResolutionIdx");
        // Any nonzero stored value reads as true.
        FullScreenEn = Convert.ToBoolean(dataBase.GetComponent<SysSettingLink>().GetSysInfoByName("FullScreenEn"));

        GetComponentInChildren<Toggle>().isOn = FullScreenEn;
        GetComponentInChildren<Dropdown>().value = ResolutionIdx;

        ResolutionScheme(ResolutionIdx);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetFullScreenEn(bool isFullScreen)
    {
        Screen.fullScreen = isFullScreen;
        FullScreenEn = isFullScreen;

        // Stored as 1 or 0, and the resolution is not reapplied here.
        dataBase.GetComponent<SysSettingLink>().UpdateSysInfoByName("FullScreenEn", Convert.ToInt16(FullScreenEn));

        return;
    }

    public void SetResolution(int idx)
    {
        ResolutionIdx = idx;
        dataBase.GetComponent<SysSettingLink>().UpdateSysInfoByName("ResolutionIdx", ResolutionIdx);

        ResolutionScheme(ResolutionIdx);

        return;
    }
    
    void ResolutionScheme(int idx)
    {
        ResolutionIdx = idx;

        // For example, index 1 gives 1920x1080 in the current full-screen mode.
        switch (idx)
        {
            case 0:
                Screen.SetResolution(1280, 720,FullScreenEn);
                break;
            case 1:
                Screen.SetResolution(1920, 1080, FullScreenEn);
                break;
            case 2:
                Screen.SetResolution(1600, 900, FullScreenEn);
                break;
            case 3:
                Screen.SetResolution(1024, 576, FullScreenEn);
                break;
            // Any index outside 0 to 3, negatives included, falls back to 1280x720 windowed,
            // ignoring FullScreenEn.
            default:
                Screen.SetResolution(1280, 720, false);
                break;

        }

        return;
    }
}
