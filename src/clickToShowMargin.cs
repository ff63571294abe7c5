/*
 * Passes 0.3 as both the left and the top margin to the shared AdmobVNTIS component when the
 * object is clicked.
 */
using UnityEngine;

public class clickToShowMargin : MonoBehaviour {
	private AdmobVNTIS admob;
	// Use this for initialization
	void Start () {
		//share to all of the scene: one instance
		admob =(AdmobVNTIS) (GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS"));
	}
	void OnMouseDown()
	{
		// set the relative margin by percent screen information: margin left = 0.3, margin top = 0.3
		admob.setMargins(0.3f, 0.3f);
	}
}
