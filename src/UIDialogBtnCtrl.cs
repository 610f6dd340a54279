/*
 * Drives a scripted dialogue scene: it shows a speaker name and line, and applies per-cut records
 * from DataLink to the background, shade layers, CG, movies, particles, BGM, sound effects,
 * camera, shake and L2D models. Start replays the records from DataLink's GetLast getters to
 * rebuild the scene without advancing. refreshDialog advances one cut and applies that cut's
 * records, and it does so only once the TypeWriterEffect on the dialog panel reports it has
 * finished. A click, held Left Ctrl or auto mode triggers the refresh, and each trigger first sets
 * timeFactor. That shared factor scales every move and fade duration passed on by the director
 * methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDialogBtnCtrl : MonoBehaviour {
    
    /// <summary>
    /// Holds the DataLink and UserIOLink components that supply cut data and the stored progress
    /// count.
    /// </summary>
    Transform dataBase;
    Transform panelName;    
    Transform panelDialog;
    Transform effBgShade;
    Transform effMov;
    Transform effFgShade;
    Transform effCG;
    Transform effDust;
    Transform effSnow;
    Transform effRain;
    Transform backGround;
    Transform seBGM;
    Transform seEff;
    Transform fullScreenMov;
    Transform mainCamera;
    Transform l2DinCut;
    
    /// <summary>
    /// One counter serves both Ctrl skipping and auto mode. If both are active, it gains deltaTime
    /// twice per frame and fires about twice as often.
    /// </summary>
    float pressKeyCDtime = 0;
    /// <summary>
    /// Seconds between refreshes while Left Ctrl is held.
    /// </summary>
    float pressCtrlCD = 0.3f;
    float autoModeCD = 0.3f;

    /// <summary>
    /// Multiplied with timeFactor and a record's velo to give the value passed to the move
    /// controllers. For example, velo 0.5 gives 20*1*0.5 = 10 normally and 20*0.3*0.5 = 3 while
    /// skipping with Ctrl.
    /// </summary>
    float timeScaleFactorForMove = 20f;
    /// <summary>
    /// Multiplied with timeFactor and velo to give the CrossFadeAlpha duration in seconds. For
    /// example, velo 2 fades over 2 s normally and 0.6 s while skipping.
    /// </summary>
    float timeScaleFactorForFade = 1f;
    /// <summary>
    /// Set by whichever trigger caused the latest refresh: 0.3 for Ctrl and 1 for auto mode or a
    /// click. Every director call that follows reads it.
    /// </summary>
    float timeFactor = 1;

    bool autoMode = false;
    /// <summary>
    /// Recomputed on every refresh attempt. It is true only when the typewriter effect is not
    /// running.
    /// </summary>
    bool FreshDialogEn = false;

    // Use this for initialization
    void Start () {
        // FindWithTag returns null when no object has the tag, and reading .transform then throws.
        // Every tag used here must exist when the scene starts.
        dataBase = GameObject.FindWithTag("DataBase").transform;
        panelName = GameObject.FindWithTag("PanelName").transform;
        panelDialog = GameObject.FindWithTag("PanelDial").transform;

        effBgShade = GameObject.FindWithTag("EffBgShade").transform;
        effFgShade = GameObject.FindWithTag("EffFgShade").transform;
        effCG = GameObject.FindWithTag("EffCG").transform;
        effMov = GameObject.FindWithTag("EffMov").transform;
        effDust = GameObject.FindWithTag("EffDust").transform;
        effSnow = GameObject.FindWithTag("EffSnow").transform;
        effRain = GameObject.FindWithTag("EffRain").transform;
        backGround = GameObject.FindWithTag("BackGround").transform;
        seBGM = GameObject.FindWithTag("SEBGM").transform;
        seEff = GameObject.FindWithTag("SEEff").transform;
        fullScreenMov = GameObject.FindWithTag("FullScreenMov").transform;
        // Camera.main is the camera tagged MainCamera. Its children are also resized in
        // CameraDirector.
        mainCamera = Camera.main.transform;
        l2DinCut = GameObject.FindWithTag("L2DinCut").transform;

        // The current cut's text is shown without calling CutNoAdd, so loading does not move the
        // story forward.
        TextDirector(dataBase.GetComponent<DataLink>().GetCharaName(),dataBase.GetComponent<DataLink>().GetDialText());

        // Start uses the GetLast getters, not the per-cut getters used by refreshDialog. A null
        // result means nothing is applied for that channel.
        directorBackGround backGroundInfo = dataBase.GetComponent<DataLink>().GetLastBackground();
        if (backGroundInfo != null)
        {
            BackGroundDirector(backGroundInfo.isEnable, backGroundInfo);
        }

        directorEffBGShade effBGShadeInfo = dataBase.GetComponent<DataLink>().GetLastEffBGShade();
        if (effBGShadeInfo != null)
        {
            EffBGShadeDirector(effBGShadeInfo.isEnable, effBGShadeInfo);
        }

        directorEffFGShade effFGShadeInfo = dataBase.GetComponent<DataLink>().GetLastEffFGShade();
        if (effFGShadeInfo != null)
        {
            EffFGShadeDirector(effFGShadeInfo.isEnable, effFGShadeInfo);
        }

        directorEffCG effCGInfo = dataBase.GetComponent<DataLink>().GetLastEffCG();
        if (effCGInfo != null)
        {
            EffCGDirector(effCGInfo.isEnable, effCGInfo);
        }

        directorEffMov effMovInfo = dataBase.GetComponent<DataLink>().GetLastEffMov();
        if (effMovInfo != null)
        {
            EffMovDirector(effMovInfo.isEnable, effMovInfo);
        }

        directorFullScreenMov fullScreenMovInfo = dataBase.GetComponent<DataLink>().GetLastFullScreenMov();
        if (fullScreenMovInfo != null)
        {
            FullScreenMovDirector(fullScreenMovInfo.isEnable, fullScreenMovInfo);
        }

        directorEffParticle effParticleInfo = dataBase.GetComponent<DataLink>().GetLastEffParticle();
        if (effParticleInfo != null)
        {
            // Particles pass only the type string. EffParticleDirector stops all three systems
            // before choosing one.
            EffParticleDirector(effParticleInfo.isEnable, effParticleInfo.particleType);
        }
    
        directorSEBGM sebgmInfo = dataBase.GetComponent<DataLink>().GetLastSEBGM();
        if (sebgmInfo != null)
        {
            SEBGMDirector(sebgmInfo.isEnable, sebgmInfo);
        }

        directorSEEff seEffInfo = dataBase.GetComponent<DataLink>().GetLastSEEff();
        if (seEffInfo != null)
        {
            SEEffDirector(seEffInfo.isEnable, seEffInfo);
        }

        directorCamera cameraInfo = dataBase.GetComponent<DataLink>().GetLastCamera();
        if (cameraInfo != null)
        {
            CameraDirector(cameraInfo.isEnable, cameraInfo);
        }

        directorShake shakeInfo = dataBase.GetComponent<DataLink>().GetLastShake();
        if (shakeInfo != null)
        {
            ShakeDirector(shakeInfo.isEnable, shakeInfo);
        }

        directorL2Dseni l2dInfoSeni = dataBase.GetComponent<DataLink>().GetLastL2Dseni();
        if (l2dInfoSeni != null)
        {
            // Each of the four L2D records is converted by TodirectorL2D to the common directorL2D
            // type and sent to the same director, in the order seni, mori, liya, ciny.
            L2DDirector(l2dInfoSeni.TodirectorL2D());
        }

        directorL2Dmori l2dInfoMori = dataBase.GetComponent<DataLink>().GetLastL2Dmori();
        if (l2dInfoMori != null)
        {
            L2DDirector(l2dInfoMori.TodirectorL2D());
        }

        directorL2Dliya l2dInfoLiya = dataBase.GetComponent<DataLink>().GetLastL2Dliya();
        if (l2dInfoLiya != null)
        {
            L2DDirector(l2dInfoLiya.TodirectorL2D());
        }

        directorL2Dciny l2dInfoCiny = dataBase.GetComponent<DataLink>().GetLastL2Dciny();
        if (l2dInfoCiny != null)
        {
            L2DDirector(l2dInfoCiny.TodirectorL2D());
        }
    }
    
    // Update is called once per frame
    void Update () {

        // GetKey is true on every frame the key is down, so holding Ctrl keeps refreshing at the
        // pressCtrlCD rate.
        if (Input.GetKey(KeyCode.LeftControl))
        {
            // Time accumulates only while Ctrl is held. Releasing it keeps the partial count, so
            // the next hold can fire sooner than pressCtrlCD.
            pressKeyCDtime += Time.deltaTime;
            if (pressKeyCDtime > pressCtrlCD)
            {
                timeFactor = 0.3f;

                refreshDialog();
                pressKeyCDtime = 0;
            }
        }

        // Auto mode fires every autoModeCD seconds. It does not wait for the player, but
        // refreshDialog still ignores calls while text is typing.
        if (autoMode)
        {
            pressKeyCDtime += Time.deltaTime;
            if (pressKeyCDtime > autoModeCD)
            {
                timeFactor = 1f;

                // The counter is reset after the call even when refreshDialog skipped the advance
                // because the typewriter was still running.
                refreshDialog();
                pressKeyCDtime = 0;
            }
        }
    }

    // onclick for script refresh
    public void onClickForRefresh(bool isClick)
    {
        if (isClick)
        {
            // A click restores normal speed, so durations shortened by a Ctrl skip do not carry
            // over.
            timeFactor = 1f;

            refreshDialog();
        }
    }

    void refreshDialog() {
        // Calls that arrive while TypeWriterEffect reports isEnable are dropped, not queued.
        FreshDialogEn = !panelDialog.GetComponent<TypeWriterEffect>().isEnable();
        if (FreshDialogEn) {

            // CutNoAdd advances the cut by one and returns a value compared with the count stored
            // by UserIOLink. For example, with 8 returned and 7 stored, AddAchievedInfo is called
            // once; with 8 stored, nothing is recorded.
            int CutNoLimited = dataBase.GetComponent<DataLink>().CutNoAdd(1);
            int AchievedCutNo = dataBase.GetComponent<UserIOLink>().GetAchievedInfo();
            if (AchievedCutNo < CutNoLimited)
            {
                dataBase.GetComponent<UserIOLink>().AddAchievedInfo();
            }

            // Name and text are read after CutNoAdd, so they belong to the new cut.
            string charaname = dataBase.GetComponent<DataLink>().GetCharaName();
            string dial = dataBase.GetComponent<DataLink>().GetDialText();

            TextDirector(charaname, dial);

            // A null record leaves that channel as it was, so backgrounds, audio and effects
            // persist across cuts until a record changes them.
            directorBackGround backGroundInfo = dataBase.GetComponent<DataLink>().GetBackground();
            if (backGroundInfo != null)
            {
                BackGroundDirector(backGroundInfo.isEnable,backGroundInfo);
            }

            directorEffBGShade effBGShadeInfo = dataBase.GetComponent<DataLink>().GetEffBGShade();
            if (effBGShadeInfo != null)
            {
                EffBGShadeDirector(effBGShadeInfo.isEnable, effBGShadeInfo);
            }

            directorEffFGShade effFGShadeInfo = dataBase.GetComponent<DataLink>().GetEffFGShade();
            if (effFGShadeInfo != null)
            {
                EffFGShadeDirector(effFGShadeInfo.isEnable, effFGShadeInfo);
            }

            directorEffCG effCGInfo = dataBase.GetComponent<DataLink>().GetEffCG();
            if (effCGInfo != null)
            {
                EffCGDirector(effCGInfo.isEnable, effCGInfo);
            }

            directorEffMov effMovInfo = dataBase.GetComponent<DataLink>().GetEffMov();
            if (effMovInfo != null)
            {
                EffMovDirector(effMovInfo.isEnable, effMovInfo);
            }

            directorFullScreenMov fullScreenMovInfo = dataBase.GetComponent<DataLink>().GetFullScreenMov();
            if (fullScreenMovInfo != null)
            {
                FullScreenMovDirector(fullScreenMovInfo.isEnable, fullScreenMovInfo);
            }

            directorEffParticle effParticleInfo = dataBase.GetComponent<DataLink>().GetEffParticle();
            if (effParticleInfo != null)
            {
                EffParticleDirector(effParticleInfo.isEnable, effParticleInfo.particleType);
            }

            directorSEBGM sebgmInfo = dataBase.GetComponent<DataLink>().GetSEBGM();
            if (sebgmInfo != null)
            {
                SEBGMDirector(sebgmInfo.isEnable, sebgmInfo);
            }

            directorSEEff seEffInfo = dataBase.GetComponent<DataLink>().GetSEEff();
            if (seEffInfo != null)
            {
                SEEffDirector(seEffInfo.isEnable, seEffInfo);
            }

            directorCamera cameraInfo = dataBase.GetComponent<DataLink>().GetCamera();
            if (cameraInfo != null)
            {
                CameraDirector(cameraInfo.isEnable,cameraInfo);
            }

            directorShake shakeInfo = dataBase.GetComponent<DataLink>().GetShake();
            if (shakeInfo != null)
            {
                ShakeDirector(shakeInfo.isEnable, shakeInfo);
            }

            directorL2Dseni l2dInfoSeni = dataBase.GetComponent<DataLink>().GetL2Dseni();
            if (l2dInfoSeni != null)
            {
                L2DDirector(l2dInfoSeni.TodirectorL2D());
            }

            directorL2Dmori l2dInfoMori = dataBase.GetComponent<DataLink>().GetL2Dmori();
            if (l2dInfoMori != null)
            {
                L2DDirector(l2dInfoMori.TodirectorL2D());
            }

            directorL2Dliya l2dInfoLiya = dataBase.GetComponent<DataLink>().GetL2Dliya();
            if (l2dInfoLiya != null)
            {
                L2DDirector(l2dInfoLiya.TodirectorL2D());
            }

            directorL2Dciny l2dInfoCiny = dataBase.GetComponent<DataLink>().GetL2Dciny();
            if (l2dInfoCiny != null)
            {
                L2DDirector(l2dInfoCiny.TodirectorL2D());
            }

            }

    }

    /// <summary>
    /// Each click flips autoMode and passes the new state to TypeWriterEffect. The shared counter
    /// keeps its value, so the first auto refresh may come early.
    /// </summary>
    public void onClickStartAutoMode(bool isClick)
    {
        if (isClick)
        {
            if (!autoMode)
            {  
                autoMode = true;
                panelDialog.GetComponent<TypeWriterEffect>().AutoModeEnable(autoMode);
            }
            else
            {
                autoMode = false;
                panelDialog.GetComponent<TypeWriterEffect>().AutoModeEnable(autoMode);
            }
        }

    }

    // Text Iuput
    void TextDirector(string charaname, string dial) {
        // The text is set before TypeWriterEffect.OnStart runs. While that effect reports
        // isEnable, refreshDialog will not advance.
        panelName.GetComponent<Text>().text = charaname;
        panelDialog.GetComponent<Text>().text = dial;

        panelDialog.GetComponent<TypeWriterEffect>().OnStart();
    }

    // Backgroud Moving
    void BackGroundDirector(bool isEnable, directorBackGround backGroundInfo)
    {
        // A disabled background record does nothing. The previous image and position stay, unlike
        // the shade and CG layers, which hide.
        if (isEnable)
        {
            // Sprites load from Resources under image/Backgrounds. A missing name yields null
            // through the as cast.
            backGround.GetComponent<Image>().sprite = Resources.Load("image/Backgrounds/" + backGroundInfo.image, typeof(Sprite)) as Sprite;
            Vector2 backgroundPosStart = new Vector2(backGroundInfo.startPosX, backGroundInfo.startPosY);
            Vector2 backgroundPosEnd = new Vector2(backGroundInfo.endPosX, backGroundInfo.endPosY);
            Vector2 backgroundScaleStart = new Vector2(backGroundInfo.startScaleX, backGroundInfo.startScaleY);
            Vector2 backgroundScaleEnd = new Vector2(backGroundInfo.endScaleX, backGroundInfo.endScaleY);

            // The layer snaps to its start values first, so a move always begins from the record's
            // start, not from where a previous move stopped.
            backGround.localPosition = backgroundPosStart;
            backGround.localScale = backgroundScaleStart;

            Vector2 backgroundPosDiff = backgroundPosStart - backgroundPosEnd;
            Vector2 backgroundScaleDiff = backgroundScaleStart - backgroundScaleEnd;


            // If Enable Move?
            if (backgroundPosDiff != Vector2.zero || backgroundScaleDiff != Vector2.zero)
            {
                // A move starts only when position or scale differs. For example, start (0,0) and
                // end (0,0) with equal scales leaves the layer still at its start.
                backGround.GetComponent<BackGroundMoveCtrl>().StartToMove(backgroundPosEnd, backgroundScaleEnd, timeScaleFactorForMove * timeFactor * backGroundInfo.velo, true);
            }
        }

    }

    // EffBGShade Control
    void EffBGShadeDirector(bool isEnable, directorEffBGShade effBGShadeInfo)
    {
        if (isEnable)
        {
            Vector2 effBGShadePosStart = new Vector2(effBGShadeInfo.startPosX, effBGShadeInfo.startPosY);
            Vector2 effBGShadePosEnd = new Vector2(effBGShadeInfo.endPosX, effBGShadeInfo.endPosY);
            Vector2 effBGShadeScaleStart = new Vector2(effBGShadeInfo.startScaleX, effBGShadeInfo.startScaleY);
            Vector2 effBGShadeScaleEnd = new Vector2(effBGShadeInfo.endScaleX, effBGShadeInfo.endScaleY);

            effBgShade.GetComponent<Image>().sprite = Resources.Load("image/Backgrounds/" + effBGShadeInfo.image, typeof(Sprite)) as Sprite;
            // A zero-duration CrossFadeAlpha sets the start alpha at once. The next call then
            // fades to the end alpha over fade factor × timeFactor × velo seconds.
            effBgShade.GetComponent<Image>().CrossFadeAlpha(effBGShadeInfo.startAlphaValue, 0, true);
            effBgShade.GetComponent<Image>().CrossFadeAlpha(effBGShadeInfo.endAlphaValue, timeScaleFactorForFade * timeFactor * effBGShadeInfo.velo, false);
            
            effBgShade.localPosition = effBGShadePosStart;
            effBgShade.localScale = effBGShadeScaleStart;

            Vector2 effBGShadePosDiff = effBGShadePosStart - effBGShadePosEnd;
            Vector2 effBGShadeScaleDiff = effBGShadeScaleStart - effBGShadeScaleEnd;


            // If Enable Move?
            if (effBGShadePosDiff != Vector2.zero || effBGShadeScaleDiff != Vector2.zero)
            {
                effBgShade.GetComponent<BackGroundMoveCtrl>().StartToMove(effBGShadePosEnd, effBGShadeScaleEnd, timeScaleFactorForMove * timeFactor * effBGShadeInfo.velo, true);
            }
        }
        else
        {
            // Disabling only hides the layer instantly. Its sprite, position and scale remain for
            // the next enabled record.
            effBgShade.GetComponent<Image>().CrossFadeAlpha(0, 0, true);

        }

    }

    // EffFGShade Control
    void EffFGShadeDirector(bool isEnable, directorEffFGShade effFGShadeInfo)
    {
        if (isEnable)
        {
            // An empty image name tints the layer opaque black over its current sprite. Any other
            // name resets the tint to white and loads from image/Frontgrounds.
            if (string.Compare(effFGShadeInfo.image, string.Empty) == 0)
            {
                effFgShade.GetComponent<Image>().color = new Color(0, 0, 0, 1);
                effFgShade.GetComponent<Image>().CrossFadeAlpha(0, 0, true);
            }
            else
            {
                effFgShade.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                effFgShade.GetComponent<Image>().sprite = Resources.Load("image/Frontgrounds/" + effFGShadeInfo.image, typeof(Sprite)) as Sprite;
            }
                
            
            // The start and end alpha apply in both branches, so the black tint also fades between
            // the record's alpha values.
            effFgShade.GetComponent<Image>().CrossFadeAlpha(effFGShadeInfo.startAlphaValue, 0, true);
            effFgShade.GetComponent<Image>().CrossFadeAlpha(effFGShadeInfo.endAlphaValue, timeScaleFactorForFade * timeFactor * effFGShadeInfo.velo, false);

        }
        else
        {
            effFgShade.GetComponent<Image>().CrossFadeAlpha(0, 0, true);

        }

    }

    // EffCG Control
    void EffCGDirector(bool isEnable, directorEffCG effCGinfo)
    {
        if (isEnable)
        {
            // CG loads from image/CG. Unlike the background shade, its alpha is forced to 1 at
            // once rather than faded.
            effCG.GetComponent<Image>().sprite = Resources.Load("image/CG/" + effCGinfo.image, typeof(Sprite)) as Sprite;
            Vector2 effCGPosStart = new Vector2(effCGinfo.startPosX, effCGinfo.startPosY);
            Vector2 effCGPosEnd = new Vector2(effCGinfo.endPosX, effCGinfo.endPosY);
            Vector2 effCGScaleStart = new Vector2(effCGinfo.startScaleX, effCGinfo.startScaleY);
            Vector2 effCGScaleEnd = new Vector2(effCGinfo.endScaleX, effCGinfo.endScaleY);

            effCG.GetComponent<Image>().CrossFadeAlpha(1, 0, true);
            effCG.localPosition = effCGPosStart;
            effCG.localScale = effCGScaleStart;

            Vector2 effCGPosDiff = effCGPosStart - effCGPosEnd;
            Vector2 effCGScaleDiff = effCGScaleStart - effCGScaleEnd;


            // If Enable Move?
            if (effCGPosDiff != Vector2.zero || effCGScaleDiff != Vector2.zero)
            {
                effCG.GetComponent<BackGroundMoveCtrl>().StartToMove(effCGPosEnd, effCGScaleEnd, timeScaleFactorForMove * timeFactor * effCGinfo.velo, true);
            }
        }
        else
        {
            effCG.GetComponent<Image>().CrossFadeAlpha(0, 0, true);
        }

    }
    // EffMov Control
    void EffMovDirector(bool isEnable, directorEffMov effMovInfo)
    {
        if (isEnable)
        {
            // Effect movies are looked up under Effect/ and full-screen movies under Video/, both
            // through each player's LocalLoadMovie with loop and audio flags.
            effMov.GetComponent<MoviePlayAsEff>().LocalLoadMovie("Effect/"+ effMovInfo.mov, effMovInfo.loopEn, effMovInfo.audioEn);
        }
        else
        {
            effMov.GetComponent<MoviePlayAsEff>().LocalStopMovie();
        }
    }
    // Full Screen Control
    void FullScreenMovDirector(bool isEnable, directorFullScreenMov fullScreenMovInfo)
    {
        if (isEnable)
        {
            fullScreenMov.GetComponent<MoviePlayAsOP>().LocalLoadMovie("Video/" + fullScreenMovInfo.mov, fullScreenMovInfo.loopEn, fullScreenMovInfo.audioEn);
        }
        else
        {
            fullScreenMov.GetComponent<MoviePlayAsOP>().LocalStopMovie();
        }
    }

    // Eff Paticle Control
    void EffParticleDirector(bool isEnable, string particleType)
    {
        
        // All three systems stop first, so at most one plays. A disabled record or a type other
        // than dust, snow or rain leaves all three stopped.
        effDust.GetComponent<ParticleSystem>().Stop();
        effSnow.GetComponent<ParticleSystem>().Stop();
        effRain.GetComponent<ParticleSystem>().Stop();
        
        if (isEnable)
        {
            switch (particleType)
            {
                case "dust":
                    effDust.GetComponent<ParticleSystem>().Play();
                    break;
                case "snow":
                    effSnow.GetComponent<ParticleSystem>().Play();
                    break;
                case "rain":
                    effRain.GetComponent<ParticleSystem>().Play();
                    break;
                default: break;
            }
            
        }

    }
    // SE BGM Control
    void SEBGMDirector(bool isEnable, directorSEBGM sebgmInfo)
    {
        
        if (isEnable)
        {
            // The clip loads from Sound/BGM and is assigned before Play. Play restarts the source
            // even when the same clip was already playing.
            seBGM.GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Sound/BGM/" + sebgmInfo.clip);
            seBGM.GetComponent<AudioSource>().loop = sebgmInfo.loopEn;
            seBGM.GetComponent<AudioSource>().Play();
        }
        else
        {
            seBGM.GetComponent<AudioSource>().Stop();
        }

    }

    // SE EFF Control
    void SEEffDirector(bool isEnable, directorSEEff effseInfo)
    {
        
        if (isEnable)
        {
            // Sound effects use a separate AudioSource loaded from Sound/SE, so they play
            // alongside BGM without replacing it.
            seEff.GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Sound/SE/" + effseInfo.clip);
            seEff.GetComponent<AudioSource>().loop = effseInfo.loopEn;
            seEff.GetComponent<AudioSource>().Play();
        }
        else
        {
            seEff.GetComponent<AudioSource>().Stop();
        }
    }

    // Camera Control
    void CameraDirector(bool isEnable, directorCamera cameraInfo)
    {
        if (isEnable)
        {
            Vector2 cameraPosStart = new Vector2(cameraInfo.startPosX, cameraInfo.startPosY);
            Vector2 cameraPosEnd = new Vector2(cameraInfo.endPosX, cameraInfo.endPosY);

            // Only x and y come from the record. The camera keeps its own z so its depth is
            // unchanged.
            mainCamera.localPosition = new Vector3(cameraPosStart.x, cameraPosStart.y, mainCamera.localPosition.z);
            // The size is written to orthographicSize, so the record's sizes act as zoom only on
            // an orthographic camera.
            mainCamera.GetComponent<Camera>().orthographicSize = cameraInfo.startSize;

           Vector2 cameraPosDiff = cameraPosStart - cameraPosEnd;
            float cameraZoomSizeDiff = cameraInfo.startSize - cameraInfo.endSize;

            // If Enable Move?
            if (cameraPosDiff != Vector2.zero || cameraZoomSizeDiff != 0)
            {
                // A move starts only when the position or size differs between start and end. For
                // example, start size 5 and end size 3 at the same position still triggers a zoom.
                mainCamera.GetComponent<CameraMoveCtrl>().StartToMove(cameraPosEnd, cameraInfo.endSize, timeScaleFactorForMove * timeFactor * cameraInfo.velo, true);
            }
        }
        else
        {
            // When disabled, the camera jumps straight to the end position while its size takes
            // startSize.
            Vector2 cameraPosEnd = new Vector2(cameraInfo.endPosX, cameraInfo.endPosY);
            mainCamera.localPosition = new Vector3(cameraPosEnd.x,cameraPosEnd.y,mainCamera.localPosition.z);
            mainCamera.GetComponent<Camera>().orthographicSize = cameraInfo.startSize;
        }
        // Child cameras take the size set here, as CameraMoveCtrl keeps them at the main camera's size.
        for (int idx = 0; idx < mainCamera.childCount; idx++)
            mainCamera.GetChild(idx).GetComponent<Camera>().orthographicSize = cameraInfo.startSize;



    }

    // Shake Control
    void ShakeDirector(bool isEnable, directorShake shakeInfo)
    {
        if (isEnable)
        {
            // The record's duration, amplitude and decFactor are passed as given. Disabling calls
            // CameraShake with false and zeros.
            mainCamera.GetComponent<CameraShakeCtrl>().CameraShake(isEnable, shakeInfo.durationSet, shakeInfo.amplitudeSet, shakeInfo.decFactor);
        }
        else
        {
            mainCamera.GetComponent<CameraShakeCtrl>().CameraShake(isEnable, 0 , 0, 0);
        }
    }

    //L2D Model Control
    void L2DDirector(directorL2D l2dInfo)
    {
        // L2D models get the move factor scaled by timeFactor only. Any per-record speed is
        // handled inside L2DModelCtrl.
        l2DinCut.GetComponent<L2DModelCtrl>().ModelCtrlMain(l2dInfo, timeScaleFactorForMove * timeFactor);

    }

}
