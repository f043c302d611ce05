/*
 * Builds the level-failed screen. Start finds GUITextures in the scene by name and resizes each
 * one's pixelInset from its authored size, using a 1280-pixel reference width. It then starts
 * iTween animations that fade in the background, shrink the crash board into place and slide three
 * buttons up from below the screen. A coroutine runs the ad manager's LF-page actions 1.8 seconds
 * later. Update sends each left click to hit tests on the home, retry and more-games buttons,
 * which load another scene or show more games.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine;
using System.Collections;

public class levelfail : MonoBehaviour
{

	private GUITexture background;
	private GUITexture brsh;
	private GUITexture lboard;
	private GUITexture google;

	private GUITexture achiev;
	private GUITexture home;
	private GUITexture retry;
	private GUITexture crashboard;

	private GUITexture lvlcombox;
	private GUITexture next;
	private GUITexture mgames;
	private GUITexture fb;
	private GUITexture lvltext;

	int reloadlevel;

	/// <summary>
	/// Scratch results of buttoncalculations, shared by every texture sized in Start. Each call
	/// overwrites them, so the pixelInset that uses them must be built before the next call.
	/// </summary>
	float zval;
	float xval;

	float xdashval;
	float ydashval;

	float buttonwidth;
	float buttonheight;
	
	float pageres;
	float minscreen;

	bool mgamesclicked;

	/// <summary>
	/// Start positions are in viewport coordinates, where 0 to 1 spans the screen, so a y of -3.25
	/// or -3.6 places the buttons below the visible area until the MoveTo tweens lift them.
	/// </summary>
	Vector3 _initmgpos = new Vector3(0.62f, -3.25f, 5f);
	Vector3 _initretrypos = new Vector3(0.45f, -3.25f, 5f);
	Vector3 _inithomepos = new Vector3(0.24f, -3.6f, 1f);
	Vector3 _initcrashpos = new Vector3(-0.05f, -6.04f, 1f);
	/// <summary>
	/// The crash board starts at three times scale and is tweened to zero x and y scale. A
	/// GUITexture's drawn size is its scale times the screen plus its pixelInset, so it ends at its
	/// pixelInset size alone.
	/// </summary>
	Vector3 _initcrashscalepos = new Vector3 (3f, 3f, 3f);
	Vector3 _crashscalepos = new Vector3(0f, 0f, 1f);
	Vector3 _crashpos = new Vector3(-0.05f, -0.037f, 1f);
	Vector3 _lvlconboxpos = new Vector3(0.01f, 0.079f, 1f);
	/// <summary>
	/// Targets that the MoveTo tweens at the end of Start carry the buttons to.
	/// </summary>
	Vector3 _homepos = new Vector3(0.24f, 0.27f, 1f);
	Vector3 _retrypos = new Vector3(0.45f, 0.275f, 5f);
	Vector3 _mgamespos = new Vector3(0.62f, 0.275f, 5f);
	Vector3 _nextpos = new Vector3(0.44f, 0.075f, 1f);
	Vector3 _fbpos = new Vector3(0.15f, 0.01f, 1f);
	
	Vector3 _lvlcomtxtpos = new Vector3(0.15f, 0.4f, 1f);
	Vector3 _lvltxtpos = new Vector3(0.06f, 0.835f, 1f);
	Vector3 _lboardpos = new Vector3(0.01f, 0f, 1f);
	Vector3 _googlepos = new Vector3(0.632f, 0.04f, 1f);
	Vector3 _achpos = new Vector3(0.1f, 0f, 1f);
	Vector3 _brshpos = new Vector3(0.2f, 0.2f, 1f);

	void xfun(float buttonwidth, float buttonheight)
	{
		xval = buttonwidth / buttonheight;
	}

	void xdashfun(float buttonwidth, float pageres, float minscreen)
	{
		xdashval = buttonwidth*minscreen/pageres;
	}

	void ydashfun(float minscreen, float xdashval)
	{
		ydashval = minscreen/xdashval;

	}

	void zfun()
	{
		zval = xval * ydashval;
	}
	
	/// <summary>
	/// Steps must run in this order because each reads what the previous one stored. Algebraically
	/// ydashval equals pageres/width and zval equals pageres/height, so minscreen cancels out and
	/// Screen.width divided by each scales the authored size by Screen.width/pageres, keeping its
	/// aspect. Example: a 200x100 inset on a 1920-wide screen gives xval 2, xdashval 75, ydashval
	/// 6.4, zval 12.8, hence 300x150 pixels. Width and height must be nonzero.
	/// </summary>
	void buttoncalculations(float buttonwidth, float buttonheight, float pageres, float minscreen)
	{
		xfun(buttonwidth, buttonheight);
		xdashfun(buttonwidth, pageres, minscreen);
		ydashfun(minscreen, xdashval);
		zfun();
	}

	// Use this for initialization
	void Start ()
	{
		reloadlevel = JControlledCar.currentlevel;

		background = GameObject.Find("BG").GetComponent<GUITexture>();
		
		// Reads the authored pixelInset before it is replaced, so the scaling starts from the size
		// set in the scene.
		buttoncalculations(background.gameObject.GetComponent<GUITexture>().pixelInset.width,
		                   background.gameObject.GetComponent<GUITexture>().pixelInset.height,
		                   1280.0f, 
		                   480.0f);
		                   
		// Both width and height are derived from Screen.width, so these textures follow screen
		// width only.
		background.pixelInset = new Rect(0, 0, Screen.width/ydashval, Screen.width / zval);
		
		brsh = GameObject.Find("completetext").GetComponent<GUITexture>();
		// Sized from screen width and height separately, so unlike the buttons its aspect follows
		// the screen's.
		brsh.pixelInset = new Rect(0f, 0f, Screen.width /1.75f, Screen.height /2);
		
		home = GameObject.Find("home").GetComponent<GUITexture>();
		// Placed below the screen before sizing; the MoveTo at the end of Start brings it up.
		home.transform.position = _inithomepos;
		buttoncalculations(home.gameObject.GetComponent<GUITexture>().pixelInset.width, 
		                   home.gameObject.GetComponent<GUITexture>().pixelInset.height, 
		                   1280.0f, 
		                   480.0f);
		home.pixelInset = new Rect(0, 0, Screen.width /ydashval, Screen.width / zval);
		
		retry = GameObject.Find("replay").GetComponent<GUITexture>();
		retry.transform.position = _initretrypos;
		buttoncalculations(retry.gameObject.GetComponent<GUITexture>().pixelInset.width, 
		                   retry.gameObject.GetComponent<GUITexture>().pixelInset.height, 
		                   1280.0f, 
		                   480.0f);
		retry.pixelInset = new Rect(0f, 0f, Screen.width /ydashval, Screen.width / zval);
		
		mgames = GameObject.Find("mgames").GetComponent<GUITexture>();
		mgames.transform.position = _initmgpos;
		buttoncalculations(mgames.gameObject.GetComponent<GUITexture>().pixelInset.width, 
		                   mgames.gameObject.GetComponent<GUITexture>().pixelInset.height, 
		                   1280.0f, 
		                   480.0f);
		mgames.pixelInset = new Rect(0f, 0f, Screen.width /ydashval, Screen.width / zval);
		
		lvlcombox = GameObject.Find("innerbox").GetComponent<GUITexture>();
		
		lvlcombox.pixelInset = new Rect(0f, 0f, Screen.width/1.35f, Screen.height /1.1f);
		
		crashboard = GameObject.Find("crashboard").GetComponent<GUITexture>();
		crashboard.transform.position = _crashpos;
		crashboard.transform.localScale = _initcrashscalepos;
		
		buttoncalculations(crashboard.gameObject.GetComponent<GUITexture>().pixelInset.width, 
		                   crashboard.gameObject.GetComponent<GUITexture>().pixelInset.height, 
		                   1280.0f, 
		                   480.0f);
		crashboard.pixelInset = new Rect(0, 0, Screen.width /ydashval, Screen.width / zval);
		
		lvltext = GameObject.Find("leveltext").GetComponent<GUITexture>();
		lvltext.pixelInset = new Rect(0f, 0f, Screen.width/2, Screen.width /18);

		// The background fade and crash board scale both start at once and take 0.5 s. The buttons
		// wait 1 s, so they move only after both finish.
		iTween.FadeTo(background.gameObject, iTween.Hash("alpha", 1, "time", 0.50f, "delay", 0, "easetype", "easeincubic"));

		iTween.MoveTo(home.gameObject, iTween.Hash("x", _homepos.x, "y", _homepos.y, "z", _homepos.z, "time", 0.75f, "delay", 1, "easetype", "easeOutQuint"));
		iTween.MoveTo(retry.gameObject, iTween.Hash("x", _retrypos.x, "y", _retrypos.y, "z", _retrypos.z, "time", 0.75f, "delay", 1, "easetype", "easeOutQuint"));
		iTween.MoveTo(mgames.gameObject, iTween.Hash("x", _mgamespos.x, "y", _mgamespos.y, "z", _mgamespos.z, "time", 0.75f, "delay", 1, "easetype", "easeOutQuint"));
		iTween.ScaleTo(crashboard.gameObject, iTween.Hash("x", _crashscalepos.x, "y", _crashscalepos.y, "z", _crashscalepos.z, "time", 0.50f, "delay", 0, "easetype", "easeOut"));

		// Started by name, so the string must match the method name exactly.
		StartCoroutine ("levelfailteadd");
	}

	IEnumerator levelfailteadd()
	{
		// 1.8 s covers the buttons' 1 s delay plus their 0.75 s slide, so the ad actions run after
		// the buttons have settled.
		yield return new WaitForSeconds(1.8f);
		AdManager.instance.RunActions(AdManager.PageType.LF,1,0);
	}

	// Update is called once per frame
	void Update ()
	{
		// Acts only on the frame the left button goes down, once per press.
		if(Input.GetMouseButtonDown(0))
		{
			MovementControl(Input.mousePosition);
		}
		
		float fadeTime = 1.0f;
		fadeTime -= Time.deltaTime;
		if(fadeTime <= 0.0f)
		{
		}
	}

	void OnGUI()
	{
	}

	void MovementControl(Vector2 position)
	{
		// GetScreenRect and Input.mousePosition both measure pixels from the bottom-left, so the
		// click is tested directly. The three tests are separate ifs, so a click inside
		// overlapping rects acts on each.
		if(home.GetScreenRect().Contains(position))
		{
			Application.LoadLevel("controlspage");
		}
		
		if(retry.GetScreenRect().Contains(position))
		{
			// Sets the static Loading.levelName before loading the scene named Loading. The target
			// here is the level selection page.
			Loading.levelName = "levelselectionpage";
			Application.LoadLevel("Loading");
		}
		
		if(mgames.GetScreenRect().Contains(position))
		{
			AdManager.instance.ShowMoreGames ();
		}
	}
}
