using UnityEngine;

/// <summary>
/// Drives one of four tagged Live2D models per call; all four are found and hidden in Awake, so
/// each tag must exist in the scene or Awake throws.
/// </summary>
public class L2DModelCtrl : MonoBehaviour
{
    private Transform TransL2D_seni;
    private Transform TransL2D_mori;
    private Transform TransL2D_liya;
    private Transform TransL2D_ciny;

    private Vector3 endPos;
    private Vector3 endScale;
    private float timeFactor = 4;
    private LAppModel model;
    private Transform TransTarget;

    void Awake()
    {
        TransL2D_seni = GameObject.FindWithTag("L2D_seni").transform;
        TransL2D_mori = GameObject.FindWithTag("L2D_mori").transform;
        TransL2D_liya = GameObject.FindWithTag("L2D_liya").transform;
        TransL2D_ciny = GameObject.FindWithTag("L2D_ciny").transform;
        TransL2D_seni.GetComponent<LAppModelProxy>().SetVisible(false);
        TransL2D_mori.GetComponent<LAppModelProxy>().SetVisible(false);
        TransL2D_liya.GetComponent<LAppModelProxy>().SetVisible(false);
        TransL2D_ciny.GetComponent<LAppModelProxy>().SetVisible(false);
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //Do nothing
    }

    //-----Exectue Function-----
    //----For(main exectue)----
    public void ModelCtrlMain(directorL2D l2dInfo, float timeFactorIn)
    {
        //Find the target
        SetL2DModelCtrl(l2dInfo.name);
        // Visibility is applied even when hidden, so an invisible entry still needs a valid name.
        SetVisible(l2dInfo.isVisible);
        // A hidden model keeps its last position, scale and motion; nothing below runs.
        if (l2dInfo.isVisible)
        {
            //Time Factor
            timeFactor = timeFactorIn / 4;
            //Set L2D moving, position and scale
            Vector2 startPos = new Vector2(l2dInfo.startPosX, l2dInfo.startPosY);
            Vector2 endPos = new Vector2(l2dInfo.endPosX, l2dInfo.endPosY);
            Vector2 startScale = new Vector2(l2dInfo.startScaleX, l2dInfo.startScaleY);
            Vector2 endScale = new Vector2(l2dInfo.endScaleX, l2dInfo.endScaleY);
            // Movement is set before motion, expression and suit, so those start on the model at
            // its start position.
            SetMovingInfo(startPos, endPos, startScale, endScale, l2dInfo.startLayer, l2dInfo.endLayer);
            //Set the motion
            if (l2dInfo.mtn != string.Empty) { SetMotionInfo(l2dInfo.mtn); }
            //set the expression
            if (l2dInfo.exp != string.Empty) { SetExpressionInfo(l2dInfo.exp); }
            //Set the suit
            if (l2dInfo.suit != string.Empty) { SetSuitInfo(l2dInfo.suit); }
        }
    }
    //----Find the Model----
    private void SetL2DModelCtrl(string L2DModelName)
    {
        // An unknown name leaves TransTarget at the previous model, or null before the first
        // match, so the call acts on that model or throws.
        switch (L2DModelName)
        {
            case ("seni"):
                TransTarget = TransL2D_seni;
                break;
            case ("mori"):
                TransTarget = TransL2D_mori;
                break;
            case ("liya"):
                TransTarget = TransL2D_liya;
                break;
            case ("ciny"):
                TransTarget = TransL2D_ciny;
                break;
            default:
                break;
        }
    }
    //----Set Visible-----
    private void SetVisible(bool isVisible)
    {
        TransTarget.GetComponent<LAppModelProxy>().SetVisible(isVisible);
    }
    //----Set Moving----
    private void SetMovingInfo(Vector2 startPosIn, Vector2 endPosIn, Vector2 startScaleIn, Vector2 endScaleIn, float startLayerIn, float endLayerIn)
    {
        bool MovingEn = true;
        //Default Position
        Vector3 endPos = new Vector3(endPosIn.x, endPosIn.y, endLayerIn * -60.0f);
        Vector3 startPos = new Vector3(startPosIn.x, startPosIn.y, startLayerIn * -60.0f);
        // Scale x and z come from the input pair while y stays 1, so the model's depth axis takes
        // the vertical scale.
        Vector3 endScale = new Vector3(endScaleIn.x, 1.0f, endScaleIn.y);
        Vector3 startScale = new Vector3(startScaleIn.x, 1.0f, startScaleIn.y);
        //Set the initial position and scale
        TransTarget.localPosition = startPos;
        TransTarget.localScale = startScale;
        //Compare the location, if the target has already in position, the moving will be cancelled
        Vector3 distanceLoc = endPos - TransTarget.localPosition;
        Vector3 distanceScale = endScale - TransTarget.localScale;
        // The model is snapped to its start first, so this only skips moves whose start and end
        // already match within 0.1 position and 0.01 scale; MovingEn false stops a move still running.
        if (Mathf.Abs(distanceLoc.x) + Mathf.Abs(distanceLoc.y) + Mathf.Abs(distanceLoc.z) < 0.1f && Mathf.Abs(distanceScale.x) + Mathf.Abs(distanceScale.z) < 0.01f)
        {
            MovingEn = false;
        }
        TransTarget.GetComponent<L2DMovingCtrl>().StartToMove(endPos, endScale, timeFactor, MovingEn);
    }
    //----Set Motion----
    private void SetMotionInfo(string MotionInfo)
    {
        model = TransTarget.GetComponent<LAppModelProxy>().GetModel();
        // Priority 3 is passed to the motion start; a motion of equal or lower priority may not
        // interrupt it.
        model.StartRandomMotion(MotionInfo, 3);
    }
    //----Set Expression-----
    private void SetExpressionInfo(string ExpressionInfo)
    {
        model = TransTarget.GetComponent<LAppModelProxy>().GetModel();
        model.SetExpression(ExpressionInfo);
    }
    //----Set Suit-----
    private void SetSuitInfo(string suitIdx)
    {
        model = TransTarget.GetComponent<LAppModelProxy>().GetModel();
        // The suit lookup uses the GameObject name, so renaming the model object changes which
        // suit is found.
        model.ChangeSuit(TransTarget.name, suitIdx);
    }
}
