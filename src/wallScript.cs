/*
 * Puts the wall at a random x and y, and moves it 40 further in z once the cube is 5 past it.
 */
using UnityEngine;

public class wallScript : MonoBehaviour {

	GameObject cube;

	// Use this for initialization
	void Start () {
		cube = GameObject.Find("Cube");
		wallRepos();
	}
	
	// Update is called once per frame
	void Update () {
		if (cube.transform.position.z >= transform.position.z + 5) {
			sendWallBack();
		}
	}
	
	public void wallRepos() {
		// Random.Range with ints leaves out the top value, so x and y range from -10.0 to 9.9.
		float x = Random.Range(-100,100)/10f;
		float y = Random.Range(-100,100)/10f;
		transform.position =  new Vector3(x,y,transform.position.z);
	}
	
	public void sendWallBack() {
		transform.position = transform.position + new Vector3 (0,0,40);
		wallRepos();	
	}
}
