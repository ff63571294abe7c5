/*
 * Runs the explorer-mode buttons. Each spawned copy picks its role from its instance name and sets
 * camScript flags on the main camera. toCube and toCamera swap for each other, and play starts the
 * return with resume set.
 */
using UnityEngine;

public class ExplorerScript : MonoBehaviour {
	public GameObject toCube;
	public GameObject toCam;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown(){
		// Instantiate appends "(Clone)", so only spawned copies match a branch; a button placed
		// directly in the scene does nothing.
		if(name == "play(Clone)"){
			Camera.main.GetComponent<camScript>().moveToCamera = true; //replace play button
			Camera.main.GetComponent<camScript>().moveToCube = false;
			Camera.main.GetComponent<camScript>().resume = true;
			Destroy(gameObject);
		}
		else if(name == "toCube(Clone)"){
			Camera.main.GetComponent<camScript>().moveToCube = true; //replace with toCube button
			Camera.main.GetComponent<camScript>().moveToCamera = false;
			// The opposite button is spawned before this one is destroyed, so exactly one
			// camera-direction button stays on screen.
			Instantiate(toCam);
			Destroy(gameObject);
		}
		else if(name == "toCamera(Clone)"){
			Camera.main.GetComponent<camScript>().moveToCamera = true;//replace with toCamera button
			Camera.main.GetComponent<camScript>().moveToCube = false;
			Instantiate(toCube);
			Destroy(gameObject);
		}

	}
}
