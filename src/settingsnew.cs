/*
 * Builds an animated settings screen from GUITexture elements. Start sizes each element from its
 * authored pixel inset against a 1280-wide layout, moves it to a starting spot off screen, and
 * then tweens it with iTween to its resting spot after a one-second delay. The title instead
 * tweens immediately, and it also scales with an elastic ease. Update sends left-clicks to
 * MovementControl: home loads controlspage, more games calls AdManager, and the facebook element
 * only logs a message.
 */
using UnityEngine;

public class settingsnew : MonoBehaviour {

	GUITexture background,home,facebook,mute,title,mgames,gplus;
	private float zval,xval,xdashval,ydashval;
	private float buttonwidth,buttonheight,pageres,minscreen;
	/// <summary>
	/// Resting positions in viewport space, where 0 to 1 spans the screen. The matching _init
	/// values put each element off screen: x is negative for items that slide in from the left, and
	/// y is -2 for items that rise from below.
	/// </summary>
	private Vector3 _titlePos = new Vector3(0.18f,0.18f,1f);
    private Vector3 _homepos = new Vector3(0.25f,0.21f,2f);
    private Vector3 _gpluspos = new Vector3(0.06f,0.3f,1f);
    private Vector3 _mgamespos = new Vector3(0.628f,0.218f,2f);
    private Vector3 _mutepos = new Vector3(0.42f,0.2f,2f);
    private Vector3 _fbpos = new Vector3(0.06f,0.6f,1f);
    private Vector3 _inithomepos = new Vector3(0.25f,-2f,2f);
    private Vector3 _initfbpos = new Vector3(-1.00f,0.6f,1f);
    private Vector3 _initgpluspos = new Vector3(-1.00f,0.3f,1f);
    private Vector3 _initmgpos = new Vector3(0.628f,-2.00f,2f);
    private Vector3 _initmutepos = new Vector3(0.42f,-2.00f,2f);
    private Vector3 _inittitlePos = new Vector3(-1.50f,0.18f,1f);
    private bool mgamesclicked;
    void xfun(float buttonwidth, float buttonheight) {
        xval = buttonwidth/buttonheight;
    }
    void xdashfun(float buttonwidth, float pageres, float minscreen) {
        xdashval = (buttonwidth * minscreen) / pageres;
    }
    void ydashfun(float minscreen, float xdashval) {
        ydashval = (minscreen) / xdashval;
    }
    void zfun() {
        zval = xval*ydashval;
    }
    /// <summary>
    /// Same chain as on the pause screen: the width becomes Screen.width*w/1280 and the height
    /// Screen.width*h/1280, so a 256x128 inset on a 1280-wide screen keeps its size.
    /// </summary>
    void buttoncalculations(float buttonwidth, float buttonheight, float pageres,float minscreen) {
        xfun(buttonwidth,buttonheight);
        xdashfun(buttonwidth,pageres,minscreen);
        ydashfun(minscreen,xdashval);
        zfun();
    }
	void Start() {
        background = GameObject.Find("BG").GetComponent<GUITexture>();
        buttoncalculations(background.gameObject.GetComponent<GUITexture>().pixelInset.width,background.gameObject.GetComponent<GUITexture>().pixelInset.height,1280f,480f);
        // The background keeps its inset origin at 0,0, so it is sized but placed wherever its
        // transform sits.
        background.pixelInset = new Rect(0,0,Screen.width/ydashval,Screen.width/zval);
        title = GameObject.Find("title").GetComponent<GUITexture>();
        // Each element is moved to its start position before it is sized, so nothing shows at the
        // final spot before its tween begins.
        title.transform.position = _inittitlePos;
        buttoncalculations(title.gameObject.GetComponent<GUITexture>().pixelInset.width,title.gameObject.GetComponent<GUITexture>().pixelInset.height,1280f,480f);
        title.pixelInset = new Rect(0,0,Screen.width/ydashval,Screen.width/zval);
        mute = GameObject.Find("mute").GetComponent<GUITexture>();
        mute.transform.position = _initmutepos;
        buttoncalculations(mute.gameObject.GetComponent<GUITexture>().pixelInset.width,mute.gameObject.GetComponent<GUITexture>().pixelInset.height,1280f,480f);
        mute.pixelInset = new Rect(0,0,Screen.width/ydashval,Screen.width/zval);

        home = GameObject.Find("home").GetComponent<GUITexture>();
    	home.transform.position = _inithomepos;
    	buttoncalculations(home.gameObject.GetComponent<GUITexture>().pixelInset.width,home.gameObject.GetComponent<GUITexture>().pixelInset.height,1280f,480f);
        home.pixelInset = new Rect(0,0,Screen.width/ydashval,Screen.width/zval);

        facebook = GameObject.Find("fb").GetComponent<GUITexture>();
    	facebook.transform.position = _initfbpos;
        buttoncalculations(facebook.gameObject.GetComponent<GUITexture>().pixelInset.width,facebook.gameObject.GetComponent<GUITexture>().pixelInset.height,1280f,480f);
        facebook.pixelInset = new Rect(0,0,Screen.width/ydashval,Screen.width/zval);

        mgames = GameObject.Find("mgames").GetComponent<GUITexture>();
        mgames.transform.position = _initmgpos;
        buttoncalculations(mgames.gameObject.GetComponent<GUITexture>().pixelInset.width,mgames.gameObject.GetComponent<GUITexture>().pixelInset.height,1280f,480f);
        mgames.pixelInset = new Rect(0,0,Screen.width/ydashval,Screen.width/zval);

        gplus = GameObject.Find("gplus").GetComponent<GUITexture>();
        gplus.transform.position = _initgpluspos;
        // gplus skips the authored-size calculation and takes fixed fractions of the width
        // instead: 1/13 wide and 1/14 tall, which is about 98x91 on a 1280-wide screen.
        gplus.pixelInset = new Rect(0,0,Screen.width/13,Screen.width/14);

    	
    	// The title starts its move and its elastic scale to 0.1 at once. The other elements wait
    	// one second, then take between 0.5 and 1.5 s, so they arrive one after another.
    	iTween.ScaleTo(title.gameObject,iTween.Hash("x",0.1,"y",0.1,"time",1,"delay",0,"easetype","easeOutElastic"));
    	iTween.MoveTo(title.gameObject,iTween.Hash("x",_titlePos.x,"y",_titlePos.y,"time",1,"delay",0));
    	// z is passed along with x and y so that each element keeps its depth value while it
    	// moves.
    	iTween.MoveTo(home.gameObject,iTween.Hash("x",_homepos.x,"y",_homepos.y,"z",_homepos.z,"time",0.5,"delay",1,"easetype","easeOutQuint"));
    	iTween.MoveTo(facebook.gameObject,iTween.Hash("x",_fbpos.x,"y",_fbpos.y,"z",_fbpos.z,"time",0.75,"delay",1,"easetype","easeOutQuint"));
    	iTween.MoveTo(mgames.gameObject,iTween.Hash("x",_mgamespos.x,"y",_mgamespos.y,"z",_mgamespos.z,"time",1,"delay",1,"easetype","easeOutQuint"));
    	iTween.MoveTo(mute.gameObject,iTween.Hash("x",_mutepos.x,"y",_mutepos.y,"z",_mutepos.z,"time",1.5,"delay",1,"easetype","easeOutQuint"));
    	iTween.MoveTo(gplus.gameObject,iTween.Hash("x",_gpluspos.x,"y",_gpluspos.y,"z",_gpluspos.z,"time",1,"delay",1));
    }

    void fbShareSuccess() {
    	Debug.Log("Shared Successfully");
    }

	void Update () {
        if(Input.GetMouseButtonDown(0)) {
                    MovementControl(Input.mousePosition);
                }
	}
	void MovementControl(Vector2 position) {
        if(home.GetScreenRect().Contains(position)) {
            Application.LoadLevel("controlspage");
        }
        // The call to AdManager only happens while mgamesclicked is false.
        if(mgames.GetScreenRect().Contains(position) && !mgamesclicked) {
            AdManager.instance.ShowMoreGames();
        }
       if(facebook.GetScreenRect().Contains(position)) {
        	print("Can Share now");
       }
    }
}
