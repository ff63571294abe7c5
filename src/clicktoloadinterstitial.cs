/*
 * Shows a full-screen interstitial right away when clicked, through the AdmobVNTIS_Interstitial
 * component.
 */
using UnityEngine;

public class clicktoloadinterstitial : MonoBehaviour {
	private AdmobVNTIS_Interstitial admob;
	// Use this for initialization
	void Start () {
		admob =(AdmobVNTIS_Interstitial) (GameObject.Find("AdmobVNTISInterstitialObject").GetComponent("AdmobVNTIS_Interstitial"));
	}
	void OnMouseDown()
	{
		admob.showInterstitialImmediately();
	}
}
