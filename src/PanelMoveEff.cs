/*
 * Slides a UI panel sideways into view and back out. Start gives the object a BoxCollider2D sized
 * to its RectTransform and records the start position. It sets the open position one collider
 * width to the left, then hides the panel at zero scale with the collider off. OpenPanel and
 * ClosePanel only set flags; FixedUpdate eases the position each step and, on arrival, flips
 * isPanelEn and the collider. A left click outside an open panel closes it, and opening disables
 * the nearest collider above it until closing.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMoveEff : MonoBehaviour {

	private Transform iniParent;

	private bool isMouseOnPanel;
	private bool isPanelMoveInEn;
	private bool isPanelMoveOutEn;
	private bool isPanelEn;

	private Vector3 iniPanelLocScale;
	private Vector3 endPanelLocScale;
	private Vector3 iniPanelLocPos;
	private Vector3 endPanelLocPos;
	private float timeFactor = 3.0f;

	private Vector3 velocityPanel;
	/// <summary>
	/// Starting SmoothDamp velocity, restored after each finished move so every slide begins the
	/// same way.
	/// </summary>
	private Vector3 iniVelocityPanel = new Vector3(35, 0, 0);

	// Use this for initialization
	void Start () {
		if (gameObject.GetComponent<BoxCollider2D>() == null)
		{
			gameObject.AddComponent<BoxCollider2D>();
		}

		transform.GetComponent<BoxCollider2D>().size = GetComponent<RectTransform>().sizeDelta;
		iniPanelLocScale = new Vector3(0, 0, 0);
		endPanelLocScale = new Vector3(1, 1, 1);
		velocityPanel = iniVelocityPanel;
		iniPanelLocPos = transform.localPosition;
		endPanelLocPos = transform.localPosition - new Vector3(transform.GetComponent<BoxCollider2D>().size.x, 0, 0);

		transform.GetComponent<BoxCollider2D>().enabled = false;

		transform.localScale = new Vector3(0, 0, 0);
		iniParent = transform.parent;
	}
	
	// Update is called once per frame
	void Update () {
		// Closes only when the click is off the panel, the collider is on and the panel is fully
		// open.
		if(Input.GetMouseButtonDown(0))
		{
			if(!isMouseOnPanel)
			{
				if(GetComponent<BoxCollider2D>().enabled)
				{
					if(isPanelEn)
					{
						ClosePanel();
					}
				}
			}
		}
	}

	void FixedUpdate()
	{
		if(isPanelMoveInEn && !isPanelEn)
		{
			transform.localScale = endPanelLocScale;
			// The smooth time is three fixed steps long: with a 0.02 s fixed step it is 0.06 s.
			transform.localPosition = Vector3.SmoothDamp(transform.localPosition , endPanelLocPos , ref velocityPanel, timeFactor * Time.deltaTime);
			// Snaps to the target once within 0.1 units on x, because SmoothDamp only approaches
			// it.
			if(Mathf.Abs(transform.localPosition.x - endPanelLocPos.x) < 0.1f)
			{
				transform.GetComponent<BoxCollider2D>().enabled = true;
				transform.localPosition = endPanelLocPos;
				isPanelMoveInEn = false;
				isPanelEn = true;
				velocityPanel = iniVelocityPanel;
			}
		}

		if(isPanelMoveOutEn && isPanelEn)
		{
			transform.GetComponent<BoxCollider2D>().enabled = false;
			transform.localPosition = Vector3.SmoothDamp(transform.localPosition , iniPanelLocPos , ref velocityPanel, timeFactor * Time.deltaTime);
			if(Mathf.Abs(transform.localPosition.x - iniPanelLocPos.x) < 0.1f)
			{
				transform.localPosition = iniPanelLocPos;
				transform.localScale = iniPanelLocScale;
				isPanelMoveOutEn = false;
				isPanelEn = false;
				velocityPanel = iniVelocityPanel;
			}
			// Runs on every closing step, returning the panel to the parent recorded in Start.
			if(iniParent != null)
			{
				transform.SetParent(iniParent);
			}
		}

	}

	/// <summary>
	/// These callbacks come through the BoxCollider2D, so they track the pointer only while it is
	/// enabled, that is while the panel is fully open.
	/// </summary>
	void OnMouseEnter()
	{
		isMouseOnPanel = true;
	}

	void OnMouseOver()
	{
		isMouseOnPanel = true;
	}

	void OnMouseExit()
	{
		isMouseOnPanel = false;
	}

	public void OpenPanel()
	{
		isPanelMoveInEn = true;
		isPanelMoveOutEn = false;
		SetParentPanelHold(true);
	}

	public void ClosePanel()
	{
		isPanelMoveInEn = false;
		isPanelMoveOutEn = true;
		SetParentPanelHold(false);
	}

	public bool GetPanelEnState()
	{
		return isPanelEn;
	}

	/// <summary>
	/// GetComponentInParent on the parent searches the parent and its ancestors. The first collider
	/// found is off while this panel is open and back on after closing. Requires the panel to have
	/// a parent transform.
	/// </summary>
	private void SetParentPanelHold(bool isEnable)
	{
		if(transform.parent.GetComponentInParent<BoxCollider2D>() != null)
		{
			transform.parent.GetComponentInParent<BoxCollider2D>().enabled = !(isEnable);
		}
	}
}
