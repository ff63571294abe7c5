/*
 * Steps through the start screens on each click: the first is swapped for a clone of ss2, and that
 * for a clone of ss3. The last click sets the cube's gravity to 0.7.
 */
using UnityEngine;

public class startScreenScript : MonoBehaviour {

	public GameObject ss1;
	public GameObject ss2;
	public GameObject ss3;

	// Use this for initialization
	void Start () {
		Camera.main.GetComponent<camScript>().startScreen = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
		if (name == "startScreen1") {
			Instantiate(ss2);
			Destroy(gameObject);
		}
		if (name == "startScreen2(Clone)") {
			Instantiate(ss3);
			// The ss3 clone's Start sets the flag true again, so the last click clears it once
			// more.
			Camera.main.GetComponent<camScript>().startScreen = false;
			Destroy(gameObject);
		}
		if (name == "startScreen3(Clone)") {
			GameObject.Find("Cube").GetComponent<cubeScript>().gravity = 0.7f;
			Camera.main.GetComponent<camScript>().startScreen = false;
			Destroy(gameObject);
		}
		}
	}
	
	void OnMouseDown () {
	}
}
