using UnityEngine;

public class markerScript : MonoBehaviour {
	
	private bool increasing = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if (increasing){
			transform.localScale += new Vector3(.02f,0,.02f);
		
			if (transform.localScale.x >= .3f){
				increasing = false;
			}
		}
		
		else{
			transform.localScale -= new Vector3(.02f,0,.02f);
		
			if (transform.localScale.x <= .1f){
				increasing = true;
			}
		}
		
	}
}
