// Stand-in for the Live2D model components (LAppModelProxy and LAppModel), written for this
// project. Nothing is drawn: the proxy and its model record what they are told and tell it in the
// object's state line.
using UnityEngine;

public class LAppModelProxy : MonoBehaviour {

	private bool isVisible = true;
	private LAppModel model = new LAppModel ();

	public void SetVisible(bool isVisible){
		this.isVisible = isVisible;
	}

	public LAppModel GetModel(){
		return model;
	}

	internal override string State {
		get { return "Live2D " + (isVisible ? "shown" : "hidden") + model.Describe (); }
	}
}

public class LAppModel {

	private string motion, expression, suit;

	/// <summary>
	/// Records the motion group started; the priority only orders motions on a real model.
	/// </summary>
	public void StartRandomMotion(string group, int priority){
		motion = group;
	}

	public void SetExpression(string name){
		expression = name;
	}

	public void ChangeSuit(string modelName, string suitIdx){
		suit = modelName + "/" + suitIdx;
	}

	internal string Describe(){
		return (motion == null ? "" : " motion " + motion) + (expression == null ? "" : " expression " + expression) + (suit == null ? "" : " suit " + suit);
	}
}
