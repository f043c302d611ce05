/*
 * Drives a four-wheeled truck each physics step from input flags held by multitouch and
 * steerworking. FixedUpdate derives engine rpm from the front wheels, lets shiftgears pick a gear,
 * sets motor torque and steering, and then derives a speed that ReverseSlip uses to soften front
 * grip when rolling backwards. Collisions set levelfail or levelcomplete, and scene changes follow
 * from those flags. A tap on the pause texture stops time, and an on-screen button cycles the
 * static camview.
 */
using System;
using System.Collections;
using UnityEngine;

public class player : MonoBehaviour
{
    /*
	 * Wheels to apply.
	 */
    public WheelCollider frontleft;
    public WheelCollider frontright;
    public WheelCollider rearleft;
    public WheelCollider rearright;
    public float steerstrength = 30; 
    public float speed;
    public float[] gearratio;
    public int currentgear;
    private float engrpm;
    private float engtorque = 250.0f;
    public float maxengrpm = 3000; 
	public float minengrpm = 1000; 
    private float mass = 1000.0f;
    public Transform com;
    private bool isaccelarate;
    private bool isbrake;
    private float steeringangle;
    private bool isreverse;
    private bool levelfail = false;
    private  bool levelcomplete;
	public static int camview =1;
    private string Gearvalue;
    public static Vector3 drivepos;
    public static Quaternion driverrotation;
    public static float timeseconds;
    public static int currentlevel;
    private string levelname;
    private Vector3 pausePos = new Vector3(0.21f,0.3f,1f);
    private GUITexture pausebg;
    public static bool gamepause;
    public GUIStyle pauseStyle;
    GameObject driver;
    private GUITexture pausesymbol;
    public Texture2D camsymbol; 
    private float currentspeed;
    private float slipForwardFriction;
    private float slipSidewayFriction;
    private float myForwardFriction;
    private float mySidewayFriction;

    private float accel;
    private float zval;
    private float xval;
    private float xdashval;
    private float ydashval;
    private float buttonwidth;
    private float buttonheight;
    private float pageres;
    private float minscreen;

    private int appropriategear;

    void Awake()
    {
        pausesymbol = GameObject.Find("pause").GetComponent<GUITexture>();
        // buttoncalculations leaves its results in shared fields, so each texture's inset is set
        // right after its own call, before the next call overwrites ydashval and zval.
        buttoncalculations(pausesymbol.gameObject.GetComponent<GUITexture>().pixelInset.width, pausesymbol.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280, 480);
        pausesymbol.pixelInset = new Rect(0 , 0 , Screen.width / ydashval, Screen.width / zval);

        pausebg = GameObject.Find("pausescreen").GetComponent<GUITexture>();
        buttoncalculations(pausebg.gameObject.GetComponent<GUITexture>().pixelInset.width, pausebg.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280, 480);
        pausebg.pixelInset = new Rect(0, 0, Screen.width / ydashval, Screen.width / zval);
        // GameObject.Find returns only active objects, so the pause screen is looked up and sized
        // before it is hidden.
        pausebg.gameObject.SetActive(false);
    }

    private void xfun(float buttonwidth, float buttonheight)
    {
        xval = buttonwidth / buttonheight;
    }
    private void xdashfun(float buttonwidth, float pageres, float minscreen)
    {
        xdashval = ((buttonwidth) * minscreen) / pageres;
    }
    private void ydashfun(float minscreen, float xdashval)
    {
        ydashval = minscreen / xdashval;
    }
    private void zfun()
    {
        zval = xval * ydashval;
    }
    /// <summary>
    /// Scales a button laid out for a 1280-wide reference so its width follows Screen.width and its
    /// aspect ratio is kept. A 100×50 texture gives xval 2, xdashval 100 × 480 / 1280 = 37.5,
    /// ydashval 12.8 and zval 25.6, so a 1920-wide screen gets a 150×75 inset. The helpers must run
    /// in this order because each one reads the field set before it.
    /// </summary>
    private void buttoncalculations(float buttonwidth, float buttonheight, float pageres, float minscreen)
    {
        xfun(buttonwidth, buttonheight);
        xdashfun(buttonwidth, pageres, minscreen);
        ydashfun(minscreen, xdashval);
        zfun();
    }

    // Use this for initialization
	void Start()
	{ 
		GetComponent<Rigidbody>().centerOfMass += new Vector3(0,-1.5f,0);
        // The front wheel stiffness is read once, before any slip is set, and is what ReverseSlip
        // restores when the truck is not rolling backwards.
        myForwardFriction = frontleft.forwardFriction.stiffness;
        mySidewayFriction = frontleft.sidewaysFriction.stiffness;
	}
    void FixedUpdate()
    {

        slipForwardFriction = 0.050f;
        slipSidewayFriction = 0.022f;
        isaccelarate = multitouch.accelG;
        isbrake = multitouch.deAccelG;
        steeringangle = steerworking.wheelAngle;
        isreverse = multitouch.gearG;

		print ("isaccc"+isaccelarate);
		print ("isbrake"+isbrake);

        // With the default force mode this adds an extra downward force of ten times the gravity
        // vector every step, pressing the wheels onto the ground.
        GetComponent<Rigidbody>().AddForce(Physics.gravity * 10f);
		// A wheel speed of 200 rpm in a gear of ratio 4 gives 800. Gears are shifted right after
		// this and before torque is set, so this step's torque already uses the new ratio.
		// gearratio must be non-empty and currentgear must be a valid index.
		engrpm = ((frontleft.rpm+frontright.rpm)/2.0f)*gearratio[currentgear];

        shiftgears();
		if(isaccelarate == true)
		{

            if(isreverse == true)
            {
                // Torque is divided by the gear ratio and scaled by accel, and the rear wheels get
                // half. With a ratio of 2.5, reverse gives 250 / 2.5 × -0.1 = -10 on each front
                // wheel and -5 on each rear one, while forward gives 25 and 12.5.
                accel = -0.1f;
                frontleft.motorTorque = engtorque / gearratio[currentgear] * accel;
                frontright.motorTorque = engtorque / gearratio[currentgear] * accel;
                rearleft.motorTorque = engtorque / gearratio[currentgear] * accel / 2;
                rearright.motorTorque = engtorque / gearratio[currentgear] * accel / 2;
            }
            else
            {
                accel = 0.25f;
                frontleft.motorTorque = engtorque / gearratio[currentgear] * accel;
                frontright.motorTorque = engtorque / gearratio[currentgear] * accel;
                rearleft.motorTorque = engtorque / gearratio[currentgear] * accel / 2;
                rearright.motorTorque = engtorque / gearratio[currentgear] * accel / 2;
            }
		}
		
		else if(isbrake == true && accel >= 0f)
		{
            // Braking cuts accel by a tenth each step (0.25, 0.225, 0.2025), so torque fades but
            // never changes sign. After reversing, accel is -0.1, so no branch runs and the wheels
            // keep their last torque.
            accel -= (accel/10);
            frontleft.motorTorque = engtorque / gearratio[currentgear] * accel;
            frontright.motorTorque = engtorque / gearratio[currentgear] * accel;
            rearleft.motorTorque = engtorque / gearratio[currentgear] * accel / 2;
            rearright.motorTorque = engtorque / gearratio[currentgear] * accel / 2;
		}
		
		else if(isbrake == false && isaccelarate == false) 
		{
			// With neither control held, velocity is zeroed every step, so the truck stops at once
			// instead of coasting.
			GetComponent<Rigidbody>().velocity= Vector3.zero;
		}
       // The axis range of -1 to 1, and the touch wheel's -100 to 100, give a steer angle of
       // ±steerstrength degrees.
       frontleft.steerAngle = steerstrength * (Input.GetAxis("Horizontal") + steeringangle / 100);
       frontright.steerAngle = steerstrength * (Input.GetAxis("Horizontal") + steeringangle / 100);


	   driver= GameObject.Find("Driverpositionnew");
       drivepos = driver.transform.position;
	   driverrotation = transform.rotation;



	   levelname = Application.loadedLevelName;
		print ("levelname"+levelname);
	   // The scene name must hold an integer from its sixth character on, so "Level12" gives 12;
	   // otherwise int.Parse throws.
	   string levelnumber = levelname.Substring(5);
       currentlevel = int.Parse(levelnumber);
      
		print ("level :: "+currentlevel);

       // Touching Destination loads the completion scene on the next physics step, unless an
       // obstacle hit has already set levelfail.
       if(levelfail == false)
       {
           if(levelcomplete == true)
           {
			Application.LoadLevel("levelcomplete");
           }
       }

       // The sign comes from the front-left wheel rpm. A radius of 0.5 at 100 rpm gives 6 × 0.5 ×
       // 100 × 60 / 1000 = 18, and -100 rpm gives -18, which makes ReverseSlip apply the slip
       // values.
       currentspeed = 6 * frontleft.radius * frontleft.rpm * 60 / 1000;
       ReverseSlip();
	}

    // Taps are read each frame, since a frame may run no physics step or several.
    void Update()
    {
       if(Input.GetMouseButtonDown(0))
       {
           MovementControl(Input.mousePosition);
       }
    }


    void OnCollisionEnter(Collision col)
    {
        // An obstacle hit loads the fail scene at once, while Destination only sets a flag that
        // FixedUpdate acts on.
        if(col.gameObject.name == "obstacle")
        {
			print("Level fail");
            levelfail = true;

			Application.LoadLevel("levelfail");
			print ("collie"+col.gameObject );
        }
		
        if(col.gameObject.name == "Destination")
        {
            levelcomplete = true;
            print("Level clear");
        }
    }

    IEnumerator wait(float sec)
    {
        yield return new WaitForSeconds(sec);
    }
    void shiftgears()
    {

        // To shift up, this takes the first index whose ratio times the front-left rpm stays under
        // maxengrpm. With ratios {4, 2, 1} at 900 rpm, 3600 fails and 1800 passes, so gear 1 is
        // chosen. If no index passes, the gear stays unchanged.
        if(engrpm >= maxengrpm)
        {
            int AppropriateGear = currentgear;
            for(int i = 0; i < gearratio.Length; i++)
            {
                if(frontleft.rpm * gearratio[i] < maxengrpm)
                {
                    AppropriateGear = i;
                    break;

                }

            }

            currentgear = AppropriateGear;
        }

        // To shift down, this scans from the last index back for a ratio that lifts the front-left
        // rpm above minengrpm. At 300 rpm with {4, 2, 1}, 300 and 600 fail and 1200 passes, so
        // gear 0 is chosen. A stopped truck passes no gear and keeps the one it has.
        if(engrpm <= minengrpm)
        {
            appropriategear = currentgear;
            for(int j = gearratio.Length - 1; j >= 0; j--)
            {
                if(frontleft.rpm * gearratio[j] > minengrpm)
                {
                    appropriategear = j;
                    break;
                }
            }
            currentgear = appropriategear;
        }
    }
    private void MovementControl(Vector2 position)
    {


        // A timeScale of 0 also halts FixedUpdate, so the truck freezes while the pause screen
        // shows.
        if(pausesymbol.GetScreenRect().Contains(position))
        {
            pausebg.gameObject.SetActive(true);
            Time.timeScale = 0;

        }
       
    }


    void OnGUI()
    {

        GUIStyle btnStyle = new GUIStyle();
        btnStyle.padding = new RectOffset(0, 0, 0, 0);
        if (GUI.Button(new Rect(Screen.width / 16  , Screen.height / 16 , Screen.width / 8, Screen.height / 8), camsymbol,btnStyle))
        {
            // camview cycles 1, 2, 3, 1, and as a static field it keeps its value across scene
            // loads.
            if (camview < 3)
            {
                camview++;
            }
            else
            {
                camview = 1;
            }
        }
		GUI.Label (new Rect(Screen.width / 3, Screen.height / 32, Screen.width / 4, Screen.height / 4), (string.Empty + camview.ToString()));
		
    }
    void ReverseSlip()
	{
		// Only a negative currentspeed, meaning the front-left wheel turns backwards, selects the
		// low slip stiffness.
		if(currentspeed < 0)
		{
			SetFrontSlip(slipForwardFriction, slipSidewayFriction);

		}
		else
		{
			SetFrontSlip(myForwardFriction, mySidewayFriction);
		}
	}
	void SetRearSlip(float currentForwardFriction, float currentSidewayFriction)
	{
		float normalForwardFriction = currentForwardFriction;
		float normalSidewayFriction = currentSidewayFriction;
		
		float tempForwardFriction = rearleft.forwardFriction.stiffness;
		float tempForwardFriction2 = rearright.forwardFriction.stiffness;
		
		float tempSidewaysFriction = rearleft.sidewaysFriction.stiffness;
		float tempSidewaysFriction2 = rearright.sidewaysFriction.stiffness;
		
		tempForwardFriction = normalForwardFriction;
		tempForwardFriction2 = normalForwardFriction;
		
		tempSidewaysFriction = normalSidewayFriction;
		tempSidewaysFriction2 = normalSidewayFriction;

	}

	
	void SetFrontSlip(float currentForwardFriction, float currentSidewayFriction)
	{
		// The friction curves are copies, so each is changed and then assigned back to its wheel.
		WheelFrictionCurve tempForwardFriction = frontleft.forwardFriction;
		WheelFrictionCurve tempForwardFriction2 = frontright.forwardFriction;
		
		WheelFrictionCurve tempSidewaysFriction = frontleft.sidewaysFriction;
		WheelFrictionCurve tempSidewaysFriction2 = frontright.sidewaysFriction;
		
		tempForwardFriction.stiffness = currentForwardFriction;
		tempForwardFriction2.stiffness = currentForwardFriction;
		tempSidewaysFriction2.stiffness = currentSidewayFriction;
		
		tempSidewaysFriction.stiffness = currentSidewayFriction;

		frontleft.forwardFriction = tempForwardFriction;
		frontright.forwardFriction = tempForwardFriction2;
		frontleft.sidewaysFriction = tempSidewaysFriction;
		frontright.sidewaysFriction = tempSidewaysFriction2;
	}
}
