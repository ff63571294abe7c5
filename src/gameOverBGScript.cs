/*
 * Sets up the game-over screen: it shows the last score, raises the stored high score when beaten,
 * and counts visits in "adcount". On the fourth visit the count goes back to 0 and an ad is shown;
 * on the second and third the ad is preloaded. On other visits, a score of 7 or more with no
 * rating opens a prompt drawn in OnGUI. While it is open, taps do not leave the screen.
 */
using UnityEngine;

public class gameOverBGScript : MonoBehaviour {
	
	public Light light;
	public GUISkin guiSkin;
	public GameObject ad;
	
	bool showRate = false;
	bool rated;
	bool rateCalled = false;
	
	// Use this for initialization
	void Start () {
		
		// Any stored value other than 0 or 1 leaves rated at its default of false.
		int check = PlayerPrefs.GetInt("rated", 0);
		if (check == 0) {
			rated = false;	
		}
		else if (check == 1) {
			rated = true;
		}
		
		GameObject.Find("score").guiText.text = "" + PlayerPrefs.GetInt("score", 0);
		
		if (PlayerPrefs.GetInt("score", 0) > PlayerPrefs.GetInt("highscore", 0))
		{
			PlayerPrefs.SetInt("highscore", PlayerPrefs.GetInt("score"));
		}
		GameObject.Find("highScore").guiText.text = "" + PlayerPrefs.GetInt("highscore", 0);
		
		int count = PlayerPrefs.GetInt("adcount", 0);
		count ++;
		
		// Stored counts go 0→1, 1→2, 2→3, 3→4 then reset, so the rating prompt can only come on
		// the visit that makes the count 1.
		if (count >= 4) {
			count = 0;
			show();
		}
		else if (count >= 2) {
			loadAd();
		}
		
		else if (PlayerPrefs.GetInt("score", 0) >= 7 && !rated && !rateCalled) {
			showRate = true;
			rateCalled = true;
		}
		
		
		
		
		PlayerPrefs.SetInt("adcount", count);
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseDown(){
		if (!showRate) {	
			// mousePosition y counts from the bottom, so taps in the top 15% of the screen do
			// nothing.
			if(Input.mousePosition.y <= .85f * Screen.height)
			{
				Application.LoadLevel(0);
			}
		}
	}
	
	void loadAd () {
		AdmobVNTIS_Interstitial admob = (AdmobVNTIS_Interstitial) GameObject.Find("AdmobVNTISInterstitialObject").GetComponent("AdmobVNTIS_Interstitial");
		admob.prepareInterstitial();
	}
	
	
	void show () {
		AdmobVNTIS_Interstitial admob = (AdmobVNTIS_Interstitial) GameObject.Find("AdmobVNTISInterstitialObject").GetComponent("AdmobVNTIS_Interstitial");
		admob.showInterstitialImmediately();	
	}
	
	void OnGUI () {
		GUI.skin = guiSkin;
			
		if (showRate) {
			// The light is dimmed while the prompt shows, and each button sets it back to 0.4.
			light.intensity = .3f;
			GUI.Box(new Rect(Screen.width * 0.0f, Screen.height * 0.0f, Screen.width * 1f, Screen.height * 1f), 
			"Like This App?\nHelp develop\nand rate!");
			
			if (GUI.Button(new Rect(Screen.width * 0.2f, Screen.height * 0.4f, Screen.width * 0.6f, Screen.height * 0.1f), "Yes, Please!"))
			{
				
				Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.incrediblecube");
				light.intensity = .4f;
				showRate = false;
				// "Yes" and "NEVER!" store rated as 1, which blocks the prompt on later visits;
				// "Not Now" only closes it for this visit.
				PlayerPrefs.SetInt("rated", 1);
				
			}
			
			if (GUI.Button(new Rect(Screen.width * 0.2f, Screen.height * 0.6f, Screen.width * 0.6f, Screen.height * 0.1f), "Not Now"))
			{
				light.intensity = .4f;
				showRate = false;
				
			}
			
			if (GUI.Button(new Rect(Screen.width * 0.2f, Screen.height * 0.8f, Screen.width * 0.6f, Screen.height * 0.1f), "NEVER!"))
			{
				showRate = false;
				light.intensity = .4f;
				PlayerPrefs.SetInt("rated", 1);
			}
		}
	}
}
