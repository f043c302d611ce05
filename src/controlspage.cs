/*
 * Animates a menu page and turns clicks on its 3D boxes into scene changes. Start finds each named
 * object, places it at an initial position and tweens it with iTween to a final position, using
 * staggered delays. It also sizes a sign-in GUITexture to the screen and runs the menu ad actions.
 * Update swaps the sign-in texture once GSConfig.isSignG is true, then raycasts on each left
 * click. For Levels, Shop and Settings it flips the clicked box and starts a coroutine. That
 * coroutine stores the target in Loading.levelName and loads the Loading scene, which then loads
 * the target.
 */
using UnityEngine;
using System.Collections;

public class controlspage : MonoBehaviour
{
    /// <summary>
    /// Reused for every click; Update overwrites ray and Physics.Raycast fills hit.
    /// </summary>
    RaycastHit hit = new RaycastHit();
    Ray ray = new Ray();
    GameObject BoxLevels;
    GameObject BoxShop;
    GameObject BoxSettings;
    GameObject BoxMG;
    GameObject BoxHome;
    GameObject pfb;
    GameObject pgoogle;
    GameObject pachive;
    GameObject plead;

    /// <summary>
    /// Start teleports each object here before tweening, so the page always animates from the same
    /// spot whatever the scene saved.
    /// </summary>
    Vector3 _initLevelpos=new Vector3(17f, 23.89737f, 6.509314f);
    Vector3 _initShoppos=new Vector3(17f, 23.89737f, 3.636749f);
    Vector3 _initsettingspos=new Vector3(15f, 18.51173f, 5.69071f);
    Vector3 _initMGpos=new Vector3(17f, 18.51173f, 3.958778f);
    Vector3 _initHome = new Vector3(17f, 23.5f, 5f);
    Vector3 _initgpos = new Vector3(-7f, 0f, 5f);
    Vector3 _initfbpos = new Vector3(-7f, 0f, 5f);
    Vector3 _initachivpos = new Vector3(1f, 0f, 5f);
    Vector3 _initleadpos = new Vector3(1f, 0f, 5f);
    
    //**FINAL POS**//
    Vector3 _levelsPos = new Vector3(-2.917886f, 23.50919f, 6.509314f);
    /// <summary>
    /// Final tween targets; Start reads the x, y and z of each one.
    /// </summary>
    Vector3 _shopPos = new Vector3(1.787484f, 23.31993f, 3.732102f);
    Vector3 _settingsPos = new Vector3(-2.789938f, 18.62004f, 6.548606f);
    Vector3 _mgPos = new Vector3(1.978151f, 18.51173f, 3.995066f);
    Vector3 _homePos = new Vector3(8f, 25.5f, 5f);
    /// <summary>
    /// Only the z of _leadpos is used; the leaderboard and achievements planes tween to literal x
    /// and y values in Start.
    /// </summary>
    Vector3 _gpos = new Vector3(-6.8f, 23f, 5f);
    Vector3 _fbpos = new Vector3(-7f, 21f, 5f);
    Vector3 _achivepos = new Vector3(-2f, 14.4f, 5f);
    Vector3 _leadpos = new Vector3(1f, 14.4f, 5f);
    Vector3 _mgscale = new Vector3(7f, 7f, 7f);
    /// <summary>
    /// Start uses only x and z of these vectors; the y target is always replaced by this object's
    /// rotation.y plus 208.
    /// </summary>
    Vector3 _levelrot = new Vector3(0f, 0f, 0f);
    Vector3 _shoprot = new Vector3(0f, 0f, 0f);
    Vector3 _settingsrot = new Vector3(0f, 0f, 0f);
    Vector3 _mgrot = new Vector3(0f, 0f, 0f);

    /// <summary>
    /// GUITexture transforms are placed in viewport units (0 to 1), so an x of 1.5 starts the
    /// button off the right edge before it tweens to 0.740.
    /// </summary>
    Vector3 _signinposkk = new Vector3(1.5f, 0.4f, 5f);

    GUITexture signingoogle;
    public Texture2D GsignedIn;

    /// <summary>
    /// Shared results of buttoncalculations; each helper writes one field that a later helper
    /// reads.
    /// </summary>
    float zval;
    float xval;
    float xdashval;
    float ydashval;
    float buttonwidth;
    float buttonheight;
    float pageres;
    float minscreen;
    void xfun(float buttonwidth, float buttonheight)
    {

        // Aspect ratio of the button's design inset.
        xval = buttonwidth / buttonheight;
    }

    void xdashfun(float buttonwidth, float pageres, float minscreen)
    {
        // Scales the design width by minscreen/pageres. With a 256-wide inset and 480/1280,
        // xdashval is 96.
        xdashval = (buttonwidth * (minscreen)) / pageres;
    }

    void ydashfun(float minscreen, float xdashval)
    {
        // Algebraically this equals pageres/buttonwidth, so 480/96=5 in the example.
        ydashval = (minscreen / xdashval);
    }

    void zfun()
    {
        // Equals pageres/buttonheight. For a 256 by 64 inset this is 4*5=20.
        zval = (xval * ydashval);
    }

    /// <summary>
    /// The order matters: ydashfun needs xdashval, and zfun needs xval and ydashval. The parameters
    /// shadow the like-named fields, so only the four result fields change. A zero width or height
    /// makes the float divisions yield infinity or NaN rather than throw.
    /// </summary>
    void buttoncalculations(float buttonwidth, float buttonheight, float pageres, float minscreen)
    {
        xfun(buttonwidth, buttonheight);
        xdashfun(buttonwidth, pageres, minscreen);
        ydashfun(minscreen, xdashval);
        zfun();
    }

 
    void Start()
    {
        BoxLevels = GameObject.Find("BoxLevels");
        BoxLevels.transform.position = _initLevelpos;
        // Box moves start 0.5 s (Levels), 0.7 s (Settings), 0.8 s (MG) and 0.9 s (Shop) after
        // load, so they arrive one after another. Each box then turns with easeInBack about a
        // second in.
        iTween.MoveTo(BoxLevels.gameObject, iTween.Hash("x", _levelsPos.x, "y", _levelsPos.y, "z", _levelsPos.z,
            "time", 1, "delay", 0.5));
        iTween.RotateTo(BoxLevels.gameObject, iTween.Hash("x", _levelrot.x, "y", this.transform.rotation.y+208f, "z", _levelrot.z,
            "time", 1, "delay", 1, "easetype", "easeInBack"));


        BoxShop = GameObject.Find("BoxShop");
        BoxShop.transform.position = _initShoppos;
        iTween.MoveTo(BoxShop.gameObject, iTween.Hash("x", _shopPos.x, "y", _shopPos.y, "z", _shopPos.z,
            "time", 1, "delay", 0.9));
        iTween.RotateTo(BoxShop.gameObject, iTween.Hash("x", _shoprot.x, "y", this.transform.rotation.y + 208f, "z", _shoprot.z,
            "time", 1, "delay", 1.2, "easetype", "easeInBack"));


        BoxSettings = GameObject.Find("BoxSettings");
        BoxSettings.transform.position = _initsettingspos;
        iTween.MoveTo(BoxSettings.gameObject, iTween.Hash("x", _settingsPos.x, "y", _settingsPos.y, "z", _settingsPos.z,
            "time", 1, "delay", 0.7));
        iTween.RotateTo(BoxSettings.gameObject, iTween.Hash("x", _settingsrot.x, "y", this.transform.rotation.y + 208f, "z", _settingsrot.z,
            "time", 1, "delay", 1.1,"easetype", "easeInBack"));
      

        BoxMG = GameObject.Find("BoxMG");
        BoxMG.transform.position = _initMGpos;
        print(_initMGpos);
        iTween.MoveTo(BoxMG.gameObject, iTween.Hash("x", _mgPos.x, "y", _mgPos.y, "z", _mgPos.z,
            "time", 1, "delay", 0.8));
        iTween.RotateTo(BoxMG.gameObject, iTween.Hash("x", _mgrot.x, "y", this.transform.rotation.y + 208f, "z", _mgrot.z,
            "time", 1, "delay", 1.2, "easetype","easeInBack"));

        pgoogle = GameObject.Find("planegoogle");
        pgoogle.transform.position = _initgpos;
        iTween.MoveTo(pgoogle.gameObject, iTween.Hash("x", _gpos.x, "y", _gpos.y, "z", _gpos.z,
            "time", 1, "delay", 1));

        pfb = GameObject.Find("planefb");
        pfb.transform.position = _initfbpos;
        iTween.MoveTo(pfb.gameObject, iTween.Hash("x", _fbpos.x, "y", _fbpos.y, "z", _fbpos.z,
            "time", 1.2,"delay", 1));

        plead = GameObject.Find("planeleaderboard");
        plead.transform.position = _initleadpos;
        // Uses literal x and y rather than _leadpos, so editing that field moves only the start
        // and z.
        iTween.MoveTo(plead.gameObject, iTween.Hash("x", 9.8f, "y", 17.5f, "z", _leadpos.z,
            "time", 1.3,"delay", 1));


        pachive = GameObject.Find("planeachivements");
        pachive.transform.position = _initachivpos;
        iTween.MoveTo(pachive.gameObject, iTween.Hash("x", 6.65f, "y", 17.5f, "z", 5,
            "time", 1.3, "delay", 1));


        BoxHome = GameObject.Find("BoxHome");
        BoxHome.transform.position = _initHome;
        iTween.MoveTo(BoxHome.gameObject, iTween.Hash("x", _homePos.x, "y", _homePos.y, "z", _homePos.z,
            "time", 1.3, "delay", 1));

        signingoogle = GameObject.Find("signingoogle").GetComponent<GUITexture>();
        signingoogle.transform.position = _signinposkk;
        // Treats the inset as designed for a 1280-wide reference, using 480 as the reference
        // height.
        buttoncalculations(signingoogle.gameObject.GetComponent<GUITexture>().pixelInset.width, signingoogle.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280.00f, 480.00f);
        // This works out to Screen.width*width/1280 by Screen.width*height/1280. For a 256 by 64
        // design on a 640-wide screen: 640/5=128 by 640/20=32.
        signingoogle.GetComponent<GUITexture>().pixelInset = new Rect(0,0, (Screen.width / ydashval), (Screen.width / zval));

        iTween.MoveTo(signingoogle.gameObject, iTween.Hash("x", 0.740f, "y", 0.4f, "z", 5,
          "time", 1, "delay", 1));
        //HERE FOR AD FRAMES PART//

        AdManager.instance.RunActions(AdManager.PageType.Menu, 1, 0);
      
    }

    void OnDisable()
    {

    }

    /// <summary>
    /// Runs every frame from Update, so the texture switches on the first frame after
    /// GSConfig.isSignG becomes true, whoever sets it.
    /// </summary>
    void checklogin()
    {
        if (!GSConfig.isSignG)
        {
        }

        if (GSConfig.isSignG)
        {
            signingoogle.GetComponent<GUITexture>().texture = GsignedIn;
        }
    }

    //-------------AUTH HANDLING EVENTS:----------

    void authenticationSucceededEvent(string param)
    {
        Debug.Log("authenticationSucceededEvent: " + param);

       

        // Sets the shared flag first, so the following checklogin call swaps the texture at once.
        GSConfig.isSignG = true;

        checklogin();
    }


    /// <summary>
    /// The 0.6 s wait outlasts the 0.5 s flip tween started in Update, so the flip finishes before
    /// the scene changes. Loading.levelName must be set before the Loading scene starts reading it.
    /// </summary>
    IEnumerator gotolevels()
    {
        yield return new WaitForSeconds(0.6f);
        Loading.levelName = "levelselectionpage";
        Application.LoadLevel("Loading");
    }
    IEnumerator gotosettings()
    {
        yield return new WaitForSeconds(0.6f);
        Loading.levelName = "settingsnew";
        Application.LoadLevel("Loading");
    }
    IEnumerator gotoshop()
    {
        yield return new WaitForSeconds(0.6f);
        Loading.levelName = "Store";
        Application.LoadLevel("Loading");
    }


    void Update()
    {

        checklogin();

        if (Input.GetMouseButtonDown(0))
        {

            MovementControl(Input.mousePosition);

            // Camera.main requires a camera tagged MainCamera, and the ray is cast at most 100
            // units.
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);


            if (Physics.Raycast(ray, out hit, 100.0f))
            {
                // These are independent ifs on the hit name, and one name matches at most one
                // branch, so a click acts on one object.
                if (hit.transform.name == "BoxLevels")
                {
                    print(string.Empty + BoxLevels.transform.localPosition.z);
                    print(string.Empty + BoxLevels.transform.localPosition.z);

                    // Flips the box to x=180 over 0.5 s. StartCoroutine with a string looks the
                    // coroutine up by name, so renaming the method breaks this silently.
                    iTween.RotateTo(BoxLevels.gameObject, iTween.Hash("x", 180, "time", 0.5, "delay", 0,"easetype","easeInBack"));
                    StartCoroutine("gotolevels");
                }

                if (hit.transform.name == "BoxShop")
                {
                    iTween.RotateTo(BoxShop.gameObject, iTween.Hash("x", 180, "time", 0.5, "delay", 0, "easetype", "easeInBack"));
                    StartCoroutine("gotoshop");
                }

                if (hit.transform.name == "BoxSettings")
                {
                    iTween.RotateTo(BoxSettings.gameObject, iTween.Hash("x", 180, "time", 0.5, "delay", 0, "easetype", "easeInBack"));
                    StartCoroutine("gotosettings");
                }

                if (hit.transform.name == "BoxHome")
                {
                }

                if (hit.transform.name == "planeachivements")
                {
                    Debug.Log("jo brindle  show achivementss..");
                }

                if (hit.transform.name == "planeleaderboard")
                {
                    Debug.Log("jo brindle  show leaderboarddd..");
                }

                if (hit.transform.name == "planefb")
                {
                }

                if (hit.transform.name == "planegoogle")
                {
                }

                if (signingoogle.HitTest(Input.mousePosition))
                {

                }

                if (hit.transform.name == "BoxMG")
                {
                    // The MG box starts no coroutine and changes no scene; it only asks AdManager
                    // to show its more-games view.
                    AdManager.instance.ShowMoreGames();
                }
            }

        }
    }//UPDATE CLOSED

    void MovementControl(Vector2 position)
    {
        if (signingoogle.GetScreenRect().Contains(position))
        {
        }

    }

}
