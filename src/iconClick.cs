/*
 * Opens a store page chosen by the clicked object's name. On Android the object named "cube" also
 * loads scene 1 when the back (Escape) key is pressed.
 */
using UnityEngine;

public class iconClick : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Application.platform == RuntimePlatform.Android && (name == "cube") && Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel(1);
	}
	
	void OnMouseDown () {
		if (name == "cube") Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.incrediblecubex");
		else if (name == "hooper") Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.hooper");
		else if (name == "triangle") Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.tricatch");
			
	}
}
