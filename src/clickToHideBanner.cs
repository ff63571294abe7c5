/*
 * Hides the shared banner ad when this object's collider is clicked or tapped.
 */
using UnityEngine;

public class clickToHideBanner : MonoBehaviour {
	private AdmobVNTIS admob;
	// Use this for initialization
	void Start () {
		//share to all of the scene: one instance
		admob =(AdmobVNTIS) (GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS"));
	}
	void OnMouseDown()
	{
		admob.hideBanner();
	}
}
