/*
 * Runs the in-game chase camera, a driver-seat view and the on-screen countdown for a truck level.
 * Start spawns the selected truck prefab at the Playerpos marker, hides the overlay textures and
 * resets the static timer. FixedUpdate reads the view mode and driver pose that JControlledCar
 * publishes in static fields, and positions the camera with Cam and SmoothLookAt. OnGUI counts
 * down from initTime once JControlledCar.started is set, and calls JControlledCar.LevelFail when
 * the count reaches zero. When Drag2.truckblast is set, the component disables itself and slows
 * game time for a short spell.
 */
using UnityEngine;
using System.Collections;

public class newsmoothfollow:MonoBehaviour{

	public static int totalLoadCount;
	public Transform Player1;
	public Vector3 relCameraPos;          // The original position of the camera relative to target
	private float relCameraPosMag;    // The original distance
	private Vector3 newPos;                    // For updating the position of the camera
	private int camviewvalue;
	public Vector3 camview1;
	private Vector3 driverposition;
	private Quaternion driverot;
	private GUITexture drivertex;
	/// <summary>
	/// Cam reads these, and FixedUpdate overwrites them for each view mode; a new value only takes
	/// effect on the next physics step, because it is assigned after Cam has run.
	/// </summary>
	float distance = 21f;                      // The original distance
	float height = 16f;                         // Height

	public float heightDamping = 2f;
	public float rotationDamping = 3f;
	private GameObject truck;
	public static string selectedtruck;
	private GameObject playerpos;
	public float smooth1 = 6f;           // Smooth rotation
	/// <summary>
	/// Countdown length in seconds (120 s, shown as 02:00), measured from startTime.
	/// </summary>
	private float initTime = 120f;                //Initial time for count down
	private int totalTime;
	private string timstring;
	private float angle;	
	public string[] loads;
	private GUITexture timepatch;
	private newsmoothfollow script;
	public static float startTime;
	public	static float restSeconds;
	public static int roundedRestSeconds;
	private int displaySeconds;
	private int displayMinutes;
	private int countDownSeconds;
	public static bool isnotReset = true;
	private string text;
	private Font myFont;
	private bool gamestarted = true;
	private GUIStyle myStyle = new GUIStyle();
	void Start() {

		timepatch = GameObject.Find("timerpatch").GetComponent<GUITexture>();
		timepatch.gameObject.SetActive(false);
		camviewvalue = 1;
		// Keeps smooth1 low for the first two seconds so the camera settles slowly after spawning.
		StartCoroutine(wait(2));
		JControlledCar.started = false;
		ResetTimer();
		drivertex = GameObject.Find("driver").GetComponent<GUITexture>();
		drivertex.pixelInset = new Rect(0,0,Screen.width,Screen.height);
		drivertex.gameObject.SetActive(false);
		playerpos = GameObject.Find("Playerpos");
		// A null selection falls back to the truck3 prefab. The prefab is loaded from Resources by
		// that exact name, so a name with no matching asset gives a null instance.
		selectedtruck = selectedBikeData.selectedbike;
		if(selectedtruck == null) {
			selectedtruck = "truck3";
		}
		truck = Instantiate(Resources.Load(selectedtruck)) as GameObject;
		truck.transform.position = playerpos.transform.position;
		truck.transform.rotation = playerpos.transform.rotation;

		// The follow target is found by the scene name truck; it is not taken from the instance
		// created above.
		Player1 = GameObject.Find("truck").transform;

		myFont = Resources.Load("ALLSTAR4_2") as Font;
	}	

	/// <summary>
	/// Restores smooth1 after the delay, then fades HelpPop in and starts the coroutine that fades
	/// it out again.
	/// </summary>
	IEnumerator wait(float sec) {
		smooth1=2f;
		yield return new WaitForSeconds(sec);
		smooth1=6f;
		
		if(JControlledCar.HelpPop) {
      iTween.FadeTo(JControlledCar.HelpPop.gameObject, iTween.Hash("alpha",1, "time", 1,"delay",0.2,"easetype","easeincubic"));
      StartCoroutine(waitToRemoveHelp());
    }
	}

  /// <summary>
  /// Fades HelpPop out five seconds after the fade-in was started, using the same one-second ease
  /// with a 0.2 s delay.
  /// </summary>
  IEnumerator waitToRemoveHelp() {
    yield return new WaitForSeconds(5.0f);
    iTween.FadeTo(JControlledCar.HelpPop.gameObject, iTween.Hash("alpha",0,"time",1,"delay",0.2,"easetype","easeincubic"));
  }
	/// <summary>
	/// Runs once per physics step. The static view mode and driver pose are copied first, because
	/// every branch below depends on them.
	/// </summary>
	void FixedUpdate() {
		
		camviewvalue = JControlledCar.camview;
		driverposition = JControlledCar.drivepos;
		driverot = JControlledCar.driverrotation;
		if (camviewvalue == 1) {
			if(!JControlledCar.started) {
				camview1 = new Vector3(-20f,8f,8f);
			}
			else if(JControlledCar.started) {
			camview1 = new Vector3(2.5f,15f,30f);
			angle = 178;
			Cam();
			SmoothLookAt();
			
			}

			// relCameraPos moves only 0.5*deltaTime of the way toward camview1 on each step, so a
			// change of view glides over several seconds instead of jumping.
			relCameraPos = Vector3.Lerp(relCameraPos,camview1,0.5f * Time.deltaTime);
			// Cam has already snapped the position, so this blend pulls the result toward the
			// offset point newPos by smooth1*deltaTime.
			transform.position = Vector3.Lerp(transform.position, newPos, smooth1 * Time.deltaTime);
			drivertex.gameObject.SetActive(false);
			GetComponent<Camera>().fieldOfView = 60;
			height = 12f;
			distance = 18f;

		}
		else if (camviewvalue == 2) { 
			 angle = 178;
            Cam();
			drivertex.gameObject.SetActive(true);
			// In the driver view the camera sits exactly on the published driver position, which
			// overrides what Cam set just before.
			camview1 = driverposition;
			transform.position = driverposition;
			GetComponent<Camera>().fieldOfView = 60;
		}
		else {
			angle = 178;
            Cam();
			SmoothLookAt();
			drivertex.gameObject.SetActive(false);
			GetComponent<Camera>().fieldOfView = 60;
			distance = 22f;
			height = 25f;
		}
		
		
		// The candidates run from the plain offset point up to a point straight above the truck.
		// ViewingPosCheck accepts any input, so the loop stops at checkPoints[0] and newPos
		// becomes standardPos.
		var standardPos = Player1.position + relCameraPos;
		var abovePos = Player1.position + Vector3.up * relCameraPosMag;
		
		Vector3[] checkPoints = new Vector3[5];
		checkPoints[0] = standardPos;
		checkPoints[1] = Vector3.Lerp(standardPos, abovePos, 0.25f);
		checkPoints[2] = Vector3.Lerp(standardPos, abovePos, 0.5f);
		checkPoints[3] = Vector3.Lerp(standardPos, abovePos, 0.75f);
		checkPoints[4] = abovePos;
		for (int i = 0; i < checkPoints.Length; i++)  {
			if (ViewingPosCheck (checkPoints[i]))
				break;
		}

		// Disabling this component stops FixedUpdate and OnGUI, but the coroutine started on the
		// next line still runs, because a disabled MonoBehaviour keeps its coroutines.
		if (Drag2.truckblast) {	
							script = GetComponent<newsmoothfollow>();
							script.enabled = false;			
							StartCoroutine(waitforslow(2));
				
		}
	}

	/// <summary>
	/// WaitForSeconds counts scaled time, so at a timeScale of 0.5 a wait of 2 lasts about 4 real
	/// seconds before normal speed returns.
	/// </summary>
	IEnumerator waitforslow(float sec) {
		Time.timeScale=0.5f;
		yield return new WaitForSeconds(sec);
		Time.timeScale=1f;
	}
	bool ViewingPosCheck (Vector3 checkPos)  {
		newPos = checkPos;
		return true;
	}
	/// <summary>
	/// Aims at a point 10 units along world +z from the truck and blends toward that heading, so it
	/// softens the hard LookAt that Cam applied.
	/// </summary>
	void SmoothLookAt() {
        if(!Drag2.truckblast) {
            Vector3 relativePos = new Vector3(Player1.position.x,Player1.position.y,Player1.position.z + 10f) - transform.position;
            Quaternion rotation = Quaternion.LookRotation(relativePos, Vector3.up);
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, smooth1 * Time.deltaTime);
        }
    }
	void OnGUI() {
		if(JControlledCar.started) {
			// The first OnGUI pass after the start resets startTime, so the countdown runs from
			// the moment driving begins and not from scene load.
			if(gamestarted) {
				gamestarted = false;
				ResetTimer();
			}
			myStyle.font = myFont;
			myStyle.normal.textColor = Color.white;
			myStyle.fontSize = 20;            //Get seconds since restart
			var timervar = Time.time - startTime;
			// Example: 45.4 s elapsed gives Round(74.6) = 75, which displays as 01:15. At zero the
			// count is clamped and LevelFail is called on every OnGUI pass while it stays there.
			totalTime = (int) Mathf.Round(initTime - timervar);
			if(totalTime <= 0) {
				totalTime = 0;
				JControlledCar.LevelFail();
			}			
			restSeconds = countDownSeconds - timervar;
			 //And round it upwards
			roundedRestSeconds = Mathf.CeilToInt(restSeconds);
			text = timeconverting(roundedRestSeconds);
			timstring = timeconverting(totalTime);
			GUI.Label(new Rect(Screen.width/2,Screen.height/20,Screen.width/3,Screen.height/3),timstring,myStyle);
		}
	}
	string timeconverting(int tottim) {
		// Abs keeps negative input readable: both 75 and -75 format as 01:15.
		var seconds = System.Math.Abs(tottim % 60);
		var minutes = System.Math.Abs(tottim / 60);
		string finaltime=string.Format ("{0:00}:{1:00}", minutes, seconds);
		return finaltime;
	}

	/// <summary>
	/// startTime is static, so any caller shares and restarts the same countdown.
	/// </summary>
	public static void ResetTimer(){
				startTime = Time.time;
	}
	
	void Cam() {
		if (!Player1)
			return;

		if (!Drag2.truckblast) {
			// With angle 178 and a truck yaw of 0, the wanted yaw is -178. Subtracting that
			// forward vector times distance puts the camera about distance units along +z, about 2
			// degrees off axis, so it looks back at a truck that faces +z.
			float wantedRotationAngle = Player1.eulerAngles.y - angle;
			float wantedHeight = Player1.position.y + height;
			float currentRotationAngle = transform.eulerAngles.y;
			float currentHeight = transform.position.y;
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
			currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
			Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0); 
			transform.position = Player1.position;
			transform.position -= currentRotation * Vector3.forward * distance;
			// The height comes from the damped value minus 0.4, and z gets a fixed +1 nudge; x and
			// z otherwise follow the yaw.
			transform.position = new Vector3 (transform.position.x, currentHeight - 0.4f, transform.position.z + 1f);
			transform.LookAt (Player1);
		}
	}
}
