/*
 * Drives a player-controlled vehicle on top of the JCar base. Each frame, Update reads throttle,
 * brake, steering and gear flags from other input classes, runs optional automatic shifting, and
 * passes steering and throttle to HandleMotor. It also pushes the rigidbody directly. Awake sizes
 * the pause widgets, parses the level number from the scene name and resets static flags. Before
 * play, trigger hits on load cubes decide whether OnGUI offers a Start button, which unfreezes the
 * body and enables the controls. A landmine or obstacle collision sets Drag2.truckblast, after
 * which checkForBlast scatters the vehicle's child objects; touching Destination loads the next
 * scene.
 */
using UnityEngine;
using System.Collections;


public class JControlledCar : JCar
{

    private bool isaccelarate;
    private bool isbrake;
    private float steeringangle;
    private bool isreverse;
    private bool levelcomplete;
    string Gearvalue;
    /// <summary>
    /// Camera view index, cycled 1, 2, 3 by the on-screen camera button; Awake resets it to 1.
    /// </summary>
    public static int camview;
    private bool ispark;
    public bool automatic = true;
    /// <summary>
    /// Shift thresholds, consulted only while automatic is true.
    /// </summary>
    public float shiftDownRPM = 1500f;
    public float shiftUpRPM = 2700f;

    private GameObject driver;
    public static Vector3 drivepos;
    public static Quaternion driverrotation;

    public static float timeseconds;
    public static int currentlevel;
    string levelname;

    GUITexture pausebg;

    public static bool gamepause;
    public GUIStyle pauseStyle;
    public GUITexture pausesymbol;
    public Texture2D camsymbol;
    public Texture2D startBtn;

    public static bool levelfail = false;
    GameObject blast;
    float zval;
    float xval;
    float xdashval;
    float ydashval;
    float buttonwidth;
    float buttonheight;
    float pageres;
    float minscreen;

    public GameObject myText;

    GameObject light;
    GUITexture bombdetails;
    bool isstarted;

    public static GameObject HelpPop;
    GameObject blastsound;
    GameObject standbyobj;
    float RandVals;
    bool canStopForce;
    public static bool landmite;
    bool obsOnTruck;
    bool showStart;
    public static bool disableLoadDrag;
    int tempCount;
    bool cube1Hit;
    bool cube2Hit;
    bool cube3Hit;

    public static bool started;
    public static bool ispaused;

    GUIStyle startBtnStyle;
    Texture2D startBtnTex;
   private Vector3 pausePos = new Vector3(0f, 0f, 1f);
   private Vector3 _boardpos = new Vector3(0.25f, 0.2f, 1f);
	private Vector3 _pauseposkk = new Vector3(0f,0f,1f);
   private float movevalue = -5f;
    void xfun(float buttonwidth, float buttonheight)
    {
        xval = buttonwidth / buttonheight;
    }
    void xdashfun(float buttonwidth, float pageres, float minscreen)
    {
        xdashval = buttonwidth * minscreen / pageres;
    }
    void ydashfun(float minscreen, float xdashval)
    {
        ydashval = minscreen / xdashval;
    }
    void zfun()
    {
        zval = xval * ydashval;
    }
    /// <summary>
    /// Chains the helpers so that ydashval works out to 1280 / width and zval to 1280 / height,
    /// with minscreen cancelling out. Dividing Screen.width by them scales an authored size against
    /// a 1280-pixel-wide reference. For example, a 64x32 inset on a 1920-wide screen becomes 96x48.
    /// </summary>
    void buttoncalculations(float buttonwidth, float buttonheight, float pageres, float minscreen)
    {
        xfun(buttonwidth, buttonheight);
        xdashfun(buttonwidth, pageres, minscreen);
        ydashfun(minscreen, xdashval);
        zfun();
    }

    void Awake()
    {
        ispaused = false;
        blastsound = GameObject.Find("blastsound");
        blastsound.gameObject.SetActive(false);
        standbyobj = GameObject.Find("standby");

        isstarted = false;
        camview = 1;
        pausesymbol = GameObject.Find("pause").GetComponent<GUITexture>();
        // The helpers store their results in fields, so each inset must be measured and applied
        // before the next call overwrites them.
        buttoncalculations(pausesymbol.gameObject.GetComponent<GUITexture>().pixelInset.width,
                           pausesymbol.gameObject.GetComponent<GUITexture>().pixelInset.height,
                           1280f, 480f);
        pausesymbol.pixelInset = new Rect(0f, 0f,Screen.width / ydashval,Screen.width / zval);
        pausesymbol.gameObject.SetActive(false);
        pausebg = GameObject.Find("pausescreen").GetComponent<GUITexture>();
		
        buttoncalculations(pausebg.gameObject.GetComponent<GUITexture>().pixelInset.width,
                          pausebg.gameObject.GetComponent<GUITexture>().pixelInset.height,
                          1280f, 480f);
		// Offsets are fractions of screen width, so the panel keeps its place across resolutions.
		pausebg.pixelInset = new Rect(Screen.width/4.5f,Screen.width/6.25f,Screen.width / ydashval, Screen.width / zval);
        pausebg.transform.position = _pauseposkk;
        pausebg.gameObject.SetActive(false);
        
        ispark = false;
        disableLoadDrag = false;
        if (currentlevel == 7)
        { 
          
      
               
        }
        levelname = Application.loadedLevelName;
        // Drops the first five characters and parses the rest, so a scene named Level3 gives 3. A
        // non-numeric remainder makes int.Parse throw.
        string leveli = levelname.Substring(5);
        currentlevel = int.Parse(leveli);
        if (currentlevel == 1)
        {
            HelpPop = GameObject.Find("helpPop");
            HelpPop.GetComponent<GUITexture>().pixelInset = new Rect(0f, 0f, Screen.width / 4, Screen.width / 8);
        }
        startBtnTex = Resources.Load("startBtn") as Texture2D;
        levelfail = false;

        landmite = false;
        light = GameObject.Find("Light");
        // The light is switched on only for levels 4, 6 and 8.
        if (currentlevel == 4 || currentlevel == 6 || currentlevel == 8) {
				light.gameObject.SetActive (true);
		} else {
				light.gameObject.SetActive (false);
		}
        blast = GameObject.Find("Blast Prefab");
        myText = GameObject.Find("myText");
        if (currentlevel == 7)
        { 
		
		}
		AdManager.instance.RunActions (AdManager.PageType.InGame, 1, 0);
    }
		
    void Update()
    {
        if (Input.GetKeyDown("page up"))
        {
            ShiftUp();
        }
        if (Input.GetKeyDown("page down"))
        {
            ShiftDown();
        }
        if (Input.GetKeyDown("g"))
        {
            automatic = !automatic;
        }
        if (Input.GetKeyDown("t"))
        {
            // Each press cycles the drive mode Front to All to Back and back to Front.
            switch (wheelDrive)
            {
                case JWheelType.Front:
                    wheelDrive = JWheelType.All;
                    break;
                case JWheelType.Back:
                    wheelDrive = JWheelType.Front;
                    break;
                case JWheelType.All:
                    wheelDrive = JWheelType.Back;
                    break;
            }

            // Clears torque on every wheel so that wheels dropped from the new drive mode do not
            // keep their last values.
            foreach (WheelData wd in wheels)
            {
                WheelCollider col = wd.col;
                col.motorTorque = 0.0f;
                col.brakeTorque = 0.0f;
            }
        }

        driver = GameObject.Find("Driverposition");
        drivepos = driver.transform.position;
        driverrotation = transform.rotation;
        // Control state is polled from the input classes every frame rather than pushed in.
        isaccelarate = multitouch.accelG;
        isbrake = multitouch.deAccelG;
        steeringangle = steerworking.wheelAngle;
        isreverse = changetexture.swipegear;
        ispark = changetexture.park;
        timeseconds = -newsmoothfollow.roundedRestSeconds;

        float steering = 0f;
        float accelerate = 0f;
       


        // Throttle gives 4 forward or -3.5 in reverse. With no throttle, accelerate stays 0.
        if (isaccelarate)
        {

            if (isreverse)
            {
                accelerate = -3.5f;
                Gearvalue = " REVERSE";
            }
            else
            {
                accelerate = 4.0f;
                Gearvalue = "FORWARD";
            }
        }


        else if (isbrake)
        {
            if (accelerate >= 0f)
            {
                float decvalue = accelerate / 4;
                accelerate -= decvalue;
            }
            
        }
       

        // Clamps the wheel angle to ±100, scales it to ±1 and flips the sign, so an angle of 50
        // becomes -0.5.
        steering = -(Mathf.Clamp(steeringangle,-100,100)/100); ;

		if ((checkForActive != null) && checkForActive.active)
		{
		}

        // Only the first matching rule runs, so at most one gear change happens per frame.
        if (automatic && CurrentGear == 1 && accelerate < 0.0f)
            ShiftDown();
        else if (automatic && CurrentGear == 0 && accelerate > 0.0f)
            ShiftUp();
        else if (automatic && MotorRPM > shiftUpRPM && accelerate > 0.0f)
            ShiftUp();
        else if (automatic && MotorRPM < shiftDownRPM && CurrentGear > 1)
            ShiftDown();
        // In gear 0 the throttle sign is flipped, so a reverse value of -3.5 is passed on as 3.5.
        if (automatic && CurrentGear == 0)
            accelerate = -accelerate;

        HandleMotor(steering, accelerate);

        if (Input.GetMouseButtonDown(0))
        {
            MovementControl(Input.mousePosition);
            
        }
        // While the Start button is on offer, the body is held kinematic each frame; the Start
        // button releases it.
        if (showStart)
        {
            this.GetComponent<Rigidbody>().isKinematic = true;
        }
        // Direct force is applied only when not braking. Braking instead adds 1 to drag every
        // frame, so ten braking frames give a drag of 10, and releasing the brake resets it to 0
        // below.
        if (!isbrake)
        {
        
            if (Input.GetKeyDown(KeyCode.R))
            {
                // Kept in the gear state that sets isreverse each frame, so the toggle lasts.
                changetexture.swipegear = isreverse = !isreverse; 
            
            }
            movevalue = -5f;
            if (isreverse)
            {
                movevalue = 5.0f;
              
            }

            GetComponent<Rigidbody>().drag = 0f;
            // Force scales with mass, so the push does not depend on vehicle weight. For example,
            // forward throttle gives 4 × -5 = -20 × mass along transform.forward.
            GetComponent<Rigidbody>().AddForce(transform.forward * accelerate * GetComponent<Rigidbody>().mass*movevalue);
        }
        else
        {
            GetComponent<Rigidbody>().drag++;
        }
        checkForBlast();
    }

    /// <summary>
    /// Runs every frame once truckblast is set, keeping the blast sound on and the standby object
    /// and controls off.
    /// </summary>
    void checkForBlast()
    {
        if ( Drag2.truckblast )
        {
            Vector3 position = transform.position;
            Collider[] hitColliders = Physics.OverlapSphere(position, 100); 
            blastsound.gameObject.SetActive(true);
			standbyobj.gameObject.SetActive (false);
			multitouch.controls.SetActive(false);
            if(canStopForce == true)
            {
                return;
            }  
                     
            // Every child except the one named truck is unparented and given its own Rigidbody, so
            // the model breaks apart. Detached children leave the loop on later frames.
            foreach (Transform child in transform)
            {
                if (child.name != "truck")
                {
                    
                     // Random.Range with int bounds gives a value from -500 to 499, reused for
                     // both x and z so pieces fly diagonally with an upward push of 1000.
                     RandVals = Random.Range(-500, 500);
                     child.parent = null;
                     child.gameObject.AddComponent<Rigidbody>();
                     child.GetComponent<Rigidbody>().AddForce(RandVals, 1000, RandVals);
                }
			}			
        }
    }
        
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.name == "landminef")
        {
            Drag2.truckblast = true;
            landmite = true;
        }
        // Destination ends the level: level 10 loads Gamewin and every other level loads
        // levelcomplete.
        if (col.gameObject.name == "Destination" && currentlevel != 10)
        {
            levelcomplete = true;
            Application.LoadLevel("levelcomplete");
        }
        else if (col.gameObject.name == "Destination" && currentlevel == 10)
        {
            Application.LoadLevel("Gamewin");
        }
        if (col.gameObject.name == "mine")
        {
            print("blast effect");
        }
        if (col.gameObject.name == "obstacle")
        {
            Drag2.truckblast = true;
          
        }

    }
    /// <summary>
    /// Static so other scripts can end the level without a reference to the car.
    /// </summary>
    public static void LevelFail()
    {
        levelfail = true;
        print("levelFailed" + levelfail);
        Application.LoadLevel("levelfail");
        // Scene loading completes after the current frame, so this reset still runs.
        disableLoadDrag = false;
    }
   
    /// <summary>
    /// Cube hits stay recorded once made; they are re-evaluated only until the player has started.
    /// </summary>
    void OnTriggerEnter(Collider cold)
    {
        if (cold.gameObject.name == "Cube1")
        {
            cube1Hit = true;
        }
        if (cold.gameObject.name == "Cube2")
        {
            cube2Hit = true;
        }
        if (cold.gameObject.name == "Cube3")
        {
            cube3Hit = true;
        }
        if (!started)
        {
            checkLoads();
        }
    }
    /// <summary>
    /// Later checks overwrite earlier ones, so the highest-numbered cube still in the scene
    /// decides. For example, with Cube1 and Cube2 present and only Cube1 hit, the Cube2 check
    /// resets showStart to false.
    /// </summary>
    void checkLoads()
    {
        if (GameObject.Find("Cube1") != null)
        {
            if (cube1Hit )
            {
                showStart = true;
            }
            else
            {
                showStart = false;
            }
        }
        if(GameObject.Find("Cube2") != null)
        {
            if (cube1Hit && cube2Hit)
            {
                showStart = true;
            }
            else
            {
                showStart = false;
            }
        }
        if (GameObject.Find("Cube3") != null)
        {
            if (cube1Hit && cube2Hit && cube3Hit)
            {
                showStart = true;
            }
            else
            {
                showStart = false;
            }
        }
    }

    /// <summary>
    /// A click inside the pause icon sets timeScale to 0, which halts physics and scaled time, and
    /// mutes audio.
    /// </summary>
    void MovementControl(Vector2 position)
    {
        if (pausesymbol.GetScreenRect().Contains(position))
        {
            ispaused = true;
            pausebg.gameObject.SetActive(true);
            Time.timeScale = 0;
            if (AudioListener.volume != 0)
                AudioListener.volume = 0;
        }
        
    }
   IEnumerator wait(float sec)
   {
       yield return new WaitForSeconds(sec);
   }
   void OnGUI()
    {
       
        GUIStyle style = new GUIStyle();
        style.padding = new RectOffset(0,0,0,0);

        // The camera button appears only after Start has been pressed, because disableLoadDrag is
        // set there and reset in Awake.
        if (disableLoadDrag && GUI.Button(new Rect(Screen.width/90, Screen.height/50, Screen.width/8, Screen.height/10), camsymbol, style))
        {
            if (camview < 3)
            {
                camview++;
            }
            else
            {
                camview = 1;
            }
        }
        // The Start button needs dragging to have stopped, the required loads in place and the
        // vehicle off the base.
        if (Drag2.dragStops && showStart && !Drag2.onbase)
       {
            if (GUI.Button(new Rect(Screen.width / 2, Screen.height / 5, Screen.width / 8, Screen.height / 8), startBtnTex, style))
            {
                multitouch.controls.SetActive(true);
                pausesymbol.gameObject.SetActive(true);
                this.GetComponent<Rigidbody>().isKinematic = false;
                disableLoadDrag = true;
				showStart =false;

				// Once started is set, trigger hits no longer call checkLoads, so showStart stays
				// false.
				started =true;
            }
         }
   }
   

}
