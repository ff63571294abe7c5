/*
 * Shows the shared banner ad on click and prints a position readout.
 */
using UnityEngine;

public class clickToShowBanner : MonoBehaviour {
	private AdmobVNTIS admob;
	// Use this for initialization
	void Start () {
		//share to all of the scene: one instance
		admob =(AdmobVNTIS) (GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS"));
	}
	void OnMouseDown()
	{
		admob.showBanner();
		// On a 1280×720 screen this prints "384 216", which is 30% of each dimension.
		guiText.text = (0.3*Screen.width) +" "+(0.3*Screen.height);
	}
}
