/*
 * Handles the pause overlay's four GUITexture buttons. Start scales each button from its authored
 * pixel size on a 1280-wide layout to the current screen width, and places it at a fraction of
 * that width. Update sends each left-click to MovementControl. There, retry reloads the current
 * level, close hides the overlay, the more-games button opens AdManager, and home loads Menu.
 * Every path out restores timeScale, and every path except more games reapplies the mute setting
 * and clears JControlledCar.ispaused.
 */
using UnityEngine;
public class pausescreen : MonoBehaviour{
	GUITexture menuBg,audioBtn,resetBtn,homeBtn,mGamesBtn,closeBtn;	
	private float zval,xval,xdashval,ydashval;
	private float buttonwidth,buttonheight,pageres,minscreen;
	public string levelName;
	private bool mgamesclicked;
	public Color selectedOverColor;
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
	/// These steps must run in this order, since each reads a field the previous one set. Together
	/// they give ydashval = 1280/width and zval = 1280/height, so minscreen cancels out. Example: a
	/// 128x64 inset on a 1920-wide screen gives 10 and 20, which sizes the button to 192x96.
	/// </summary>
	void buttoncalculations(float buttonwidth, float buttonheight, float pageres,float minscreen) {
		xfun(buttonwidth,buttonheight);
		xdashfun(buttonwidth,pageres,minscreen);
		ydashfun(minscreen,xdashval);
		zfun();
	}
	void Start () {
		
		levelName = Application.loadedLevelName;
		

		resetBtn = GameObject.Find("retry").GetComponent<GUITexture>();
		// The authored inset is read before it is replaced. ydashval and zval are shared fields,
		// so every button has to be recalculated right before its own Rect.
		buttoncalculations(resetBtn.gameObject.GetComponent<GUITexture>().pixelInset.width,resetBtn.gameObject.GetComponent<GUITexture>().pixelInset.height,1280f,480f);
		// x, y, width and height are all divided from Screen.width, so the button keeps its aspect
		// ratio on any screen height.
		resetBtn.pixelInset = new Rect(Screen.width/2.25f,Screen.width/5.2f,Screen.width/ydashval,Screen.width/zval);
		
		mGamesBtn = GameObject.Find("mgames").GetComponent<GUITexture>();
		buttoncalculations(mGamesBtn.gameObject.GetComponent<GUITexture>().pixelInset.width,mGamesBtn.gameObject.GetComponent<GUITexture>().pixelInset.height,1280f,480f);
		mGamesBtn.pixelInset = new Rect(Screen.width/1.6f,Screen.width/5.2f,Screen.width/ydashval,Screen.width/zval);
		
		homeBtn = GameObject.Find("home").GetComponent<GUITexture>();
		buttoncalculations(homeBtn.gameObject.GetComponent<GUITexture>().pixelInset.width,homeBtn.gameObject.GetComponent<GUITexture>().pixelInset.height,1280f,480f);
		homeBtn.pixelInset = new Rect(Screen.width/4.5f,Screen.width/2.2f,Screen.width/ydashval,Screen.width/zval);
		
		closeBtn = GameObject.Find("close").GetComponent<GUITexture>();
		buttoncalculations(closeBtn.gameObject.GetComponent<GUITexture>().pixelInset.width,closeBtn.gameObject.GetComponent<GUITexture>().pixelInset.height,1280f,480f);
		closeBtn.pixelInset = new Rect(Screen.width/3.4f,Screen.width/5.2f,Screen.width/ydashval,Screen.width/zval);
	}
	void Update() {
		if(Input.GetMouseButtonDown(0)) {
			MovementControl(Input.mousePosition);
		}
	}
	void MovementControl(Vector2 position) {

		// Each test is independent, so a click inside overlapping rects triggers more than one
		// action.
		if(resetBtn.GetScreenRect().Contains(position)) {
			// Application.LoadLevel takes effect at the end of the frame, so the time and audio
			// restores below still run first.
			Application.LoadLevel(levelName);
			Time.timeScale = 1;
			if(!mute.mute1) {
                    AudioListener.volume = 1;
                } else {
                    AudioListener.volume = 0;
                }
                JControlledCar.ispaused = false;
		}
		
		if(closeBtn.GetScreenRect().Contains(position)) {
			JControlledCar.gamepause = false;
			Time.timeScale = 1;
			gameObject.SetActive(false);
			if(!mute.mute1) {
                    AudioListener.volume = 1;
                } else {
                    AudioListener.volume = 0;
                }
                JControlledCar.ispaused = false;
		}
		// Unlike the other buttons, this one leaves the overlay active and does not touch ispaused
		// or volume.
		if(mGamesBtn.GetScreenRect().Contains(position)) {
			JControlledCar.gamepause = false;
			Time.timeScale = 1;
			mgamesclicked = true;
				AdManager.instance.ShowMoreGames();
		}
		if(homeBtn.GetScreenRect().Contains(position)) {
			Time.timeScale = 1;
			Application.LoadLevel("Menu");
			if(!mute.mute1) {
                    AudioListener.volume = 1;
                } else {
                    AudioListener.volume = 0;
                }
                JControlledCar.ispaused = false;
		}
	}

}
