/*
 * Runs the camera and cube flings. A press starts a sigmoid slowdown of Time.timeScale, and a
 * release sets the cube's velocities through cubeScript's public fields. Holding until timeScale
 * drops below 0.05 freezes time and spawns the explorer, toCube and play buttons, after which
 * dragging rotates the camera. ExplorerScript buttons set moveToCube, moveToCamera and resume,
 * which Update turns into camera moves. Input is read only on the Windows editor and Android, and
 * only when startScreen is false and the cube has not collided.
 */
using UnityEngine;

public class camScript : MonoBehaviour {
	public float xVel;
	public float zVel;
	public float yVel;
	public float negZVel;
	/// <summary>
	/// Grows by Time.deltaTime, which is scaled, so it rises more slowly as time slows and stops
	/// once timeScale is 0.
	/// </summary>
	private float clickTime;
	private Vector2 startClick;
	private Vector2 deltaTouch;
	private Vector2 lastTouchPos;
	private bool click = false;
	private float clickThresh;
	private GameObject cube;

	public GameObject exMode; //explorer button
	public GameObject play; //play button
	public GameObject toCube;
	public GameObject toCam;
	public GameObject ss3;

	public bool exModeOn = false;
	public bool moveToCube = false;
	public bool moveToCamera = false;
	public bool resume = false;
	public bool startScreen = true;

	// Use this for initialization
	void Start () {
		clickThresh = 0.5f;
		clickTime = 0f;
		cube = GameObject.Find ("Cube");
	}
	
	// Update is called once per frame
	void Update () {

		// Camera moves use a fixed 0.8 step per frame rather than deltaTime, so they still run
		// while time is frozen.
		if (moveToCube) { // move down towards cube
			moveToCamera = false; //don't allow toCamera to activate while toCube is active
			if (gameObject.transform.position.z < cube.transform.position.z){
				gameObject.transform.position += new Vector3 (0, 0, .8f);
			} else {
				// moveToCube is never cleared here, so after arrival the camera is reset to the
				// cube's position every frame.
				gameObject.transform.position = cube.transform.position; //done! back at cube
			}
		}

		if (moveToCamera) { //move up away from cube
			moveToCube = false; //don't allow toCube to activate while toCamera  is active
			if (gameObject.transform.position.z > cube.transform.position.z - 20){ //activate at z = -20 rel. to cube
				gameObject.transform.position += new Vector3 (0, 0, -.8f);
				// Example: camera z at -5 after this step with the cube at z 0 gives (−5 + 20) /
				// 0.8 = 18.75, rounded up to 19 steps left.
				int numSteps = Mathf.CeilToInt((gameObject.transform.position.z - (cube.transform.position.z - 20)) / .8f); //number of steps to destination 
				//eulerAngle params --> note x is pitch with 180 at center, y is yaw w 0 at center. weird stuff. 
				float xA;
				// eulerAngles are in the range 0–360, so each branch spreads the shorter turn back
				// to zero over the remaining steps; x = 30 over 10 steps gives -3 per frame, and x
				// = 350 gives +1.
				if(gameObject.transform.eulerAngles.x < 180){
					xA = ((-1 * gameObject.transform.eulerAngles.x) / numSteps);
				} else {
					xA = ((360 - gameObject.transform.eulerAngles.x) / numSteps);
				}
				float yA;
				if(gameObject.transform.eulerAngles.y < 180){
					yA = ((-1 * gameObject.transform.eulerAngles.y) / numSteps);
				} else {
					yA = ((360 - gameObject.transform.eulerAngles.y) / numSteps);
				}
				float zA;
				if(gameObject.transform.eulerAngles.z < 180){
					zA = ((-1 * gameObject.transform.eulerAngles.z) / numSteps);
				} else {
					zA = ((360 - gameObject.transform.eulerAngles.z) / numSteps);
				}
				// numSteps is 0 when this step landed exactly on the target; the divisions above
				// then are not finite, so the angles are zeroed directly instead.
				if (numSteps != 0)
					gameObject.transform.Rotate (xA, yA, zA);
				else
					gameObject.transform.eulerAngles = new Vector3(0, 0, 0); //set to null rot in case of dumb accidental rounding
			} else { //camera is done translating to cube
				gameObject.transform.position = new Vector3(cube.transform.position.x, cube.transform.position.y, cube.transform.position.z - 20); //keep at exact spot
				gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
				moveToCamera = false;
				// resume is set only by the play button.
				if(resume){
					Destroy(GameObject.Find("play(Clone)"));
					Destroy(GameObject.Find("toCube(Clone)")); //just in case
					Destroy(GameObject.Find("toCamera(Clone)"));
					Destroy(GameObject.Find("explorerMode(Clone)"));
					click = false;
					exModeOn = false;
					//set around cube parameters to null
					cube.GetComponent<cubeScript>().gravity = 0;
					cube.GetComponent<cubeScript>().xvel =0;
					cube.GetComponent<cubeScript>().yvel = 0;
					cube.GetComponent<cubeScript>().zvel = 0;
					Instantiate(ss3); //move to third stage

					
				}
			}			   
		}

		if (click) { //flings cube after mouse click
			clickTime += Time.deltaTime; //calculate time held
			if (Time.timeScale >= .05f){ //market for slowdown until t=0
				// In scaled seconds, clickTime 0 gives about 0.99, clickTime 0.3 gives about 0.48,
				// and the 0.05 mark is passed near 0.43.
				Time.timeScale = 1 - (1.1f / (1 + 100 * Mathf.Exp(-15 * clickTime))); //time effects via sigmoid slowdown over time
				if(cube.GetComponent<cubeScript>().collided){ //if you lose while holding down, still restore time scale
					Time.timeScale = 1;
				}
			} else { //TIMES UP --> INITIALIZE EXPLORER MODE
				// While resume is still set from play, a long hold does not reopen explorer mode;
				// the next release clears resume and restores time.
				if(!exModeOn && !resume){
					Time.timeScale = 0;
					exModeOn = true;
					Instantiate(exMode);
					Instantiate(toCube); //first button always toCube button
					Instantiate(play);
				}
			}
			if(exModeOn){ //FULL exploration mode begin
				if (Application.platform == RuntimePlatform.WindowsEditor) { //TESTING
					// The offset from the press point is added every frame, so turning speed grows
					// with drag distance.
					gameObject.transform.eulerAngles += new Vector3(startClick.y - Input.mousePosition.y, Input.mousePosition.x - startClick.x, 0) * .01f;
				} else if (Application.platform == RuntimePlatform.Android) { //do mobile controls


					// deltaTouch is the total drag since the touch began, so here too the rotation
					// speeds up the farther the finger moves.
					gameObject.transform.eulerAngles += new Vector3(-1 * deltaTouch.y, (deltaTouch.x), 0) * .05f;
				}
			}

		}


		//PC Controls
		if (Application.platform == RuntimePlatform.WindowsEditor && !startScreen && !cube.GetComponent<cubeScript>().collided) {		
			if (Input.GetMouseButtonDown (0)) { //record click condition
					startClick = Input.mousePosition;
					click = true;
			}
			// Vertical speed is always yVel; forward or backward speed depends on whether the
			// release is above the press point, and sideways direction on which half of the screen
			// it is in. A release at x 300 on a 1280-wide screen gives -xVel.
			if (Input.GetMouseButtonUp (0)) { //let go of cube & fling it by initializing velocities
					if (!exModeOn){
						cube.GetComponent<cubeScript>().playPop();
					}
					cube.GetComponent<cubeScript>().yvel = yVel;
					if (Input.mousePosition.y >= startClick.y) {
						cube.GetComponent<cubeScript>().zvel = zVel;
					} else {
						cube.GetComponent<cubeScript>().zvel = -negZVel;
					}
					if (Input.mousePosition.x <= .5f * Screen.width) {
						cube.GetComponent<cubeScript>().xvel = -xVel;
					} else {
						cube.GetComponent<cubeScript>().xvel = xVel;
					}
					// The integer Random.Range excludes its maximum, so this gives −5 to 4.95.
					cube.GetComponent<cubeScript>().xrot = Random.Range(-100, 100) / 20f;

					click = false;
					clickTime = 0;
						// In explorer mode a release leaves time frozen; the velocities it sets
						// are zeroed again if play is used.
						if (!exModeOn){
							Time.timeScale = 1; //reset time		
							resume = false;
							
						}
			}
		}
		//MOBILE CONTROLS Begin
		else if (Application.platform == RuntimePlatform.Android && !startScreen && !cube.GetComponent<cubeScript>().collided) {
			// Only a single finger counts; with two or more touches nothing is recorded.
			if(Input.touchCount == 1){//one finger on screen
				lastTouchPos = Input.GetTouch(0).position;
				deltaTouch += Input.GetTouch(0).deltaPosition;
				click = true;

			}	
			if (Input.touchCount == 0 && click){ //let go of cube 
					//quite a few checks necessary due to unpredictable nature of touch deltas on user-end
					if (!exModeOn){
						cube.GetComponent<cubeScript>().playPop();
					}
					click = false;
					cube.GetComponent<cubeScript>().yvel = yVel;
					// Unlike the PC path, direction comes from the accumulated drag, and the side
					// of the screen from the last touch position.
					if(deltaTouch.y >= 0){
						cube.GetComponent<cubeScript>().zvel = zVel;

					} else {
						cube.GetComponent<cubeScript>().zvel = -negZVel;
					}
					if (lastTouchPos.x <= .5f * Screen.width) {
						cube.GetComponent<cubeScript>().xvel = -xVel;
					} else {
						cube.GetComponent<cubeScript>().xvel = xVel;
					}
					cube.GetComponent<cubeScript>().xrot = Random.Range(-100, 100) / 20f;

					// Cleared so the next hold or explorer drag starts from zero.
					deltaTouch = new Vector2(0,0);
					click = false;
					clickTime = 0;
						if (!exModeOn){
							Time.timeScale = 1; //reset time		
							resume = false;
						}
				}
			}
		
	}
}
