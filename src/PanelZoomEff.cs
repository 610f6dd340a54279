/*
 * Opens a UI panel by growing its height from zero and closes it by shrinking it back. Start adds
 * or reuses a BoxCollider2D sized to the RectTransform and shifts it up by half its height when
 * the pivot sits at the bottom edge. It then starts the panel flat, at y scale 0, with the
 * collider off. OpenPanel and ClosePanel set flags that FixedUpdate acts on, easing the scale and,
 * on arrival, switching isPanelEn and the collider. A left click outside an open panel closes it,
 * and the nearest collider above is disabled while it is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelZoomEff : MonoBehaviour {

	private Transform iniParent;

	private bool isMouseOnPanel;
	private bool isPanelMoveInEn;
	private bool isPanelMoveOutEn;
	private bool isPanelEn;

	private Vector3 iniPanelLocScale;
	private Vector3 endPanelLocScale;
	private float timeFactor = 3.0f;

	private Vector3 velocityPanel;
	/// <summary>
	/// Starting SmoothDamp velocity, restored after every finished open or close.
	/// </summary>
	private Vector3 iniVelocityPanel = new Vector3(1, 0, 0);

	// Use this for initialization
	void Start () {
		if (gameObject.GetComponent<BoxCollider2D>() == null)
		{
			gameObject.AddComponent<BoxCollider2D>();
		}
		transform.GetComponent<BoxCollider2D>().size = GetComponent<RectTransform>().sizeDelta;
		Vector2 pivotInfo = GetComponent<RectTransform>().pivot;
		// With a bottom pivot the rect extends upward from the origin, so the centred collider is
		// moved up half its height to cover it; e.g. height 200 gives offset y 100.
		if (Mathf.Abs(pivotInfo.y) < 0.01f)
		{
			transform.GetComponent<BoxCollider2D>().offset = new Vector2(0, transform.GetComponent<BoxCollider2D>().size.y / 2);
		}
		// x stays 1, so only the height animates.
		iniPanelLocScale = new Vector3(1, 0, 0);
		endPanelLocScale = new Vector3(1, 1, 1);

		velocityPanel = iniVelocityPanel;

		transform.GetComponent<BoxCollider2D>().enabled = false;

		transform.localScale = iniPanelLocScale;
		iniParent = transform.parent;

	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			if(!isMouseOnPanel)
			{
				// Closing also needs the collider enabled, which happens only after opening
				// completes.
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
			// Eases the whole scale vector toward (1,1,1) with a smooth time of three fixed steps.
			transform.localScale = Vector3.SmoothDamp(transform.localScale , endPanelLocScale , ref velocityPanel, timeFactor * Time.deltaTime);
			// Completion is judged on y alone, snapping once within 0.1 of the target.
			if(Mathf.Abs(transform.localScale.y - endPanelLocScale.y) < 0.1f)
			{
				transform.GetComponent<BoxCollider2D>().enabled = true;
				transform.localScale = endPanelLocScale;
				isPanelMoveInEn = false;
				isPanelEn = true;
				velocityPanel = iniVelocityPanel;
			}
		}

		if(isPanelMoveOutEn && isPanelEn)
		{
			transform.GetComponent<BoxCollider2D>().enabled = false;
			transform.localScale = Vector3.SmoothDamp(transform.localScale , iniPanelLocScale , ref velocityPanel, timeFactor * Time.deltaTime);
			if(Mathf.Abs(transform.localScale.y - iniPanelLocScale.y) < 0.1f)
			{
				transform.localScale = iniPanelLocScale;
				isPanelMoveOutEn = false;
				isPanelEn = false;
				velocityPanel = iniVelocityPanel;
				// The recorded parent is restored only once shrinking has finished.
				if(iniParent != null)
				{
					transform.SetParent(iniParent);
				}
			}
		}

	}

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
	/// Searches the parent and its ancestors; the first BoxCollider2D found is turned off while
	/// this panel is open and on again on close. Requires the panel to have a parent transform.
	/// </summary>
	private void SetParentPanelHold(bool isEnable)
	{
		if(transform.parent.GetComponentInParent<BoxCollider2D>() != null)
		{
			transform.parent.GetComponentInParent<BoxCollider2D>().enabled = !(isEnable);
		}
	}
}
