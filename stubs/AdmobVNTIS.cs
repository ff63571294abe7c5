// Stand-in for the ad plug-in (AdmobVNTIS): serves no ad, prints each call with its values.
using System;
using UnityEngine;

public class AdmobVNTIS : MonoBehaviour {
	public enum Rules { ALIGN_PARENT_BOTTOM, ALIGN_PARENT_LEFT, CENTER_VERTICAL }

	public void showBanner() { Console.WriteLine("ad: banner shown"); }
	public void hideBanner() { Console.WriteLine("ad: banner hidden"); }
	public void setMargins(float left, float top) { Console.WriteLine("ad: margins " + left + " " + top); }
	public void setRules(Rules[] rules, int count) { Console.WriteLine("ad: rules " + string.Join(" ", rules) + " (" + count + ")"); }
}

public class AdmobVNTIS_Interstitial : MonoBehaviour {
	public void prepareInterstitial() { Console.WriteLine("ad: interstitial prepared"); }
	public void showInterstitialImmediately() { Console.WriteLine("ad: interstitial shown"); }
}
