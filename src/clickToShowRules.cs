/*
 * On click, applies two layout rules to the shared banner, left alignment and vertical centering.
 */
using UnityEngine;

public class clickToShowRules : MonoBehaviour {
	private AdmobVNTIS admob;
	// Use this for initialization
	void Start () {
		// The lookup by object name assumes one AdmobVNTISObject in the scene.
		admob =(AdmobVNTIS) (GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS"));
	}
	void OnMouseDown()
	{
		//on left middle of relative layout
		//The RelativeLayout is the banner itself.
		admob.setRules(new AdmobVNTIS.Rules[] {AdmobVNTIS.Rules.ALIGN_PARENT_LEFT,AdmobVNTIS.Rules.CENTER_VERTICAL},2);
	}
}
