/*
 * Moves the player cube every physics step by its velocity, pulls it down by gravity, bounces it
 * off the screen edges and the camera's near side, and spins it by xrot. The four surface markers
 * are moved along with it, and the main camera follows. The score is read from the "score" text,
 * raised each time the cube passes the next z threshold, and saved to PlayerPrefs. A collision
 * stops all motion and reloads scene 1 after one second. playPop plays the pop clip.
 */
using UnityEngine;
using System.Xml.Serialization;

public class cubeScript : MonoBehaviour {

	
	public AudioClip pop;
	public AudioClip beep;
	public AudioClip tap;
	/// <summary>
	/// Set only by OnCollisionEnter; FixedUpdate then adds to restartTimer and loads scene 1 once
	/// the timer reaches 1.0.
	/// </summary>
	bool restart = false;
	public bool collided = false;
	float restartTimer;
	/// <summary>
	/// Taken off yvel once per step, not scaled by time, so a larger value means a faster fall.
	/// </summary>
	public float gravity;
	public float yvel;
	public float xvel;
	public float zvel;
	public float xrot;
	public GameObject cielingMarker;
	public GameObject floorMarker;
	public GameObject rWallMarker;
	public GameObject lWallMarker;
	
	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt("score", 0);
		restartTimer = 0.0f;
		cielingMarker = GameObject.Find("cielingMarker");
		floorMarker = GameObject.Find("floorMarker");
		rWallMarker = GameObject.Find("rWallMarker");
		lWallMarker = GameObject.Find("lWallMarker");
		
		xvel = 0;
		zvel = 0;
		xrot = 0;
	}
	
	void FixedUpdate () {
		
		
		if (restart == true)
		{
			restartTimer += Time.deltaTime;
			
			if (restartTimer >= 1.0f)
			{
				Application.LoadLevel(1);
			}
		}
		
		// Adds xrot degrees to the y and z angles each step; Start and a collision set xrot to 0,
		// so any spin needs it set again afterwards.
		transform.eulerAngles = transform.eulerAngles + new Vector3(0,xrot,xrot);
		// Viewport x and y run from 0 to 1 across the screen; each edge check reverses that axis's
		// velocity and puts the cube back on the edge.
		Vector3 viewPos = Camera.main.WorldToViewportPoint(transform.position);
		
		if (viewPos.x <= 0)
		{
			xvel *= -1;
			transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0, viewPos.y, viewPos.z));
		}
		
		if (viewPos.x >= 1)
		{
			xvel *= -1;
			transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1, viewPos.y, viewPos.z));
		}
		
		if (viewPos.y <= 0)
		{
			yvel *= -1;
			transform.position = Camera.main.ViewportToWorldPoint(new Vector3(viewPos.x, 0, viewPos.z));
		}
		
		if (viewPos.y >= 1)
		{
			yvel *= -1;
			transform.position = Camera.main.ViewportToWorldPoint(new Vector3(viewPos.x, 1, viewPos.z));
		}
		
		int intScore;
		
		
		
		if (transform.position.z <= Camera.main.transform.position.z + 2)
		{
			zvel *= -1;
		}
		
		// yvel is zeroed here, but gravity is taken off after the move, so the next step starts at
		// -gravity.
		if (transform.position.y <= -14.5f)
		{
			yvel = 0;
		}
		
		transform.position = transform.position + new Vector3(xvel, yvel, zvel) * Time.deltaTime;
		// Ceiling and floor markers follow only in x and z, wall markers only in y and z, so each
		// stays on its own surface.
		cielingMarker.transform.position = cielingMarker.transform.position + new Vector3(xvel, 0, zvel) * Time.deltaTime;
		floorMarker.transform.position = floorMarker.transform.position + new Vector3(xvel, 0, zvel) * Time.deltaTime;
		rWallMarker.transform.position = rWallMarker.transform.position + new Vector3(0, yvel, zvel) * Time.deltaTime;
		lWallMarker.transform.position = lWallMarker.transform.position + new Vector3 (0, yvel, zvel) * Time.deltaTime;
		yvel -= gravity;
		
		
		// Once the cube, moving forward, is 20 or more ahead, the camera snaps to 20 behind it;
		// otherwise only x and y follow.
		if (zvel >= 0 && transform.position.z >= Camera.main.transform.position.z + 20){
			Camera.main.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 20);
		}
		
		else{
			Camera.main.transform.position = new Vector3(transform.position.x, transform.position.y, Camera.main.transform.position.z);
		}
		
		intScore = int.Parse(GameObject.Find("score").guiText.text);
		
		// The threshold is score*20+30, so score 0 needs z 30 and score 2 needs z 70; at most one
		// point per step.
		if (transform.position.z >= (intScore * 20) + 30)
		{
			GetComponent("AudioSource").audio.PlayOneShot(beep);
			intScore ++;
			PlayerPrefs.SetInt("score", intScore);
			GameObject.Find("score").guiText.text = "" + intScore;
		}
		
	}

	void OnCollisionEnter (Collision coll)
	{
		GetComponent("AudioSource").audio.PlayOneShot(tap);
		collided = true;
		restart = true;
		xvel = 0;
		yvel = 0;
		zvel = 0;
		xrot = 0;
	}
	
	public void playPop()
	{
		GetComponent("AudioSource").audio.PlayOneShot(pop);
	}
}
