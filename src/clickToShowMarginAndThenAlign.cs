/*
 * On click, sets a 10% left margin with no top margin, then applies one layout rule to the shared
 * banner.
 */
using UnityEngine;

public class clickToShowMarginAndThenAlign : MonoBehaviour {
	private AdmobVNTIS admob;
	// Use this for initialization
	void Start () {
		admob =(AdmobVNTIS) (GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS"));
	}
	void OnMouseDown()
	{
		//set margin left = 10% and align on bottom of relative layout
		//The RelativeLayout is the banner itself.
		admob.setMargins(0.1f,0f);
		// The count passed, 1, matches the length of the rules array.
		admob.setRules(new AdmobVNTIS.Rules[]{AdmobVNTIS.Rules.ALIGN_PARENT_BOTTOM},1);
	}
}
