using UnityEngine;

public class roomScript : MonoBehaviour {

	GameObject cube;

	// Use this for initialization
	void Start () {
		cube = GameObject.Find("Cube");
	}
	
	// Update is called once per frame
	void Update () {
		if (cube.transform.position.z >= transform.position.z + 125) {
			transform.position = transform.position + new Vector3(0,0,150);	
		}
	}
}
