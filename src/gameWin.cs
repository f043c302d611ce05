/*
 * Runs the level-complete screen. On start it rates the finished run by its time, adds the
 * matching points to the saved total score and raises the saved count of unlocked levels. It then
 * sizes each GUITexture for the current screen and slides the textures into place with iTween.
 * Several textures are resized through buttoncalculations, which leaves its result in shared
 * fields that the caller must read straight after. Every frame, Update swaps the Google button
 * texture once sign-in is flagged and passes each new left click to MovementControl, which tests
 * the click against each button rect and then loads a scene, opens the store page or calls
 * AdManager.
 */
using UnityEngine;

using System;
public class gameWin : MonoBehaviour {

	//..... texture ....//..... texture ....//..... texture ....//..... texture ....
	GUITexture background;
	GUITexture rateUs;
	GUITexture lboard;
	GUITexture google;
	GUITexture achiev;
	GUITexture home;
	GUITexture retry;
	GUITexture winboard;
	GUITexture lvlcombox;
	GUITexture next;
	GUITexture title;
	GUITexture mgames;
	GUITexture fb;
	GUITexture lvltext;
	GUITexture star1,star2,star3;
	GUITexture notSignedIn;

	/// <summary>
	/// Texture put on the google button once GSConfig.isSignG is true, either by checklogin each
	/// frame or by authenticationSucceededEvent.
	/// </summary>
	public Texture2D GsignedIn;

	//.....int .....//.....int .....//.....int .....//.....int .....//.....int .....//
	int nextlevel;

	/// <summary>
	/// Intermediate results of buttoncalculations. Each call overwrites all four, so a caller must
	/// use ydashval and zval before the next call.
	/// </summary>
	float zval;
	float xval;
	float xdashval;
	float ydashval;

	float buttonwidth;
	float buttonheight;
	float pageres;
	float minscreen;

	/// <summary>
	/// showRating sets at most one of these, since its three time ranges don't overlap; Start moves
	/// only that star texture into view.
	/// </summary>
	bool draw2Stars;
	bool draw3Stars;
	bool draw1Stars;

	float _totalSecs;
	
	int Score;
//..... position .....//..... position .....//..... position .....//..... position
	Vector3 _titlePos = new Vector3(0.12f,0.79f,1); 
	Vector3 _lvlconboxpos = new Vector3(0.01f,0.079f,1); 
	Vector3 _homepos = new Vector3(0.23f,0.3f,10); 
	Vector3 _retrypos = new Vector3(0.47f,0.31f,10); 
	Vector3 _mgamespos = new Vector3(0.66f,0.31f,10); 
	Vector3 _nextpos = new Vector3(0.84f,0.19f,1); 
	Vector3 _fbpos = new Vector3(0.35f,0.40f,1); 
	Vector3 _lvlcomtxtpos =new Vector3(0.15f,0.2f,1);
	Vector3 _lvltxtpos =new Vector3(0.2f,0.55f,1);
	Vector3 _lboardpos =new Vector3(0.07f,0f,1);
	Vector3 _googlepos =new Vector3(0.05f,0.12f,2);
	Vector3 _achpos =new Vector3(0.15f,0f,1);
	Vector3 _ratepos =new Vector3(0.7f,0.05f,1);
	Vector3 _star1pos =new Vector3(0.2f,0.5f,1);
	/// <summary>
	/// All three star targets are the same point, so whichever star is chosen lands in the same
	/// spot.
	/// </summary>
	Vector3 _star2pos =new Vector3(0.2f,0.5f,1);
	Vector3 _star3pos =new Vector3(0.2f,0.5f,1);
	Vector3 _winboardpos =new Vector3(0.15f,0.25f,1);
	 
	/// <summary>
	/// Start positions with y outside the 0 to 1 viewport range: 3 is above the screen and -1 below
	/// it. Items placed here begin out of view and are slid in by iTween in Start.
	/// </summary>
	Vector3 _initwinpos  =new Vector3(0.15f,3f,1); 
	Vector3 _initratepos  =new Vector3(0.7f,-1f,1); 
	Vector3 _inithomepos  =new Vector3(0.23f,-1f,1); 
	Vector3 _initmgpos  =new Vector3(0.66f,-1f,1); 
	Vector3 _initreplaypos  =new Vector3(0.47f,-1f,1); 
	Vector3 _initgpos  =new Vector3(0.05f,-1f,2); 
	Vector3 _initlboardpos =new Vector3(0.07f,-1f,1);
	Vector3 _initachpos =new Vector3(0.15f,-1f,1);
	Vector3 _inititlepos =new Vector3(-0.2f,0.55f,1);

	//......int .....//......int .....//......int .....//......int .....//......int .....//......int .....
	public static int levelscore;

	//...bool...//...bool...//...bool...//...bool...//...bool...//...bool...//...bool...//...bool...//...bool...//...bool...
	public static bool levelcomplete;
	/// <summary>
	/// One above the level just played. It is written to PlayerPrefs only when it is higher than
	/// the stored value.
	/// </summary>
	public static int unlocklevel;
	
	public static int maxunlocked;

	bool scoreDelay;
	
	//....Gui style ....//.....Gui style ....//....Gui style ....//.....Gui style ....//.....Gui style ....
	GUIStyle textStyle = new GUIStyle();
	
	//.....Font.....//.....Font.....//.....Font.....//.....Font.....//.....Font.....//.....Font.....//
	public Font scoreFont;

	/// <summary>
	/// Keeps the store page from opening more than once while this screen is alive.
	/// </summary>
	bool rateUsclicked;
	bool mgamesclicked;

	/// <summary>
	/// Aspect ratio of the texture's authored inset, width over height.
	/// </summary>
	void xfun(float buttonwidth, float buttonheight)
	{
		xval=buttonwidth/buttonheight;
	}

	void xdashfun(float buttonwidth,float pageres,float minscreen)
	{
		xdashval=(buttonwidth*minscreen)/pageres;		
	}

	void ydashfun(float minscreen,float xdashval)
	{
		ydashval=minscreen/xdashval;
	}

	void zfun()
	{
		zval=xval*ydashval;
	}


	/// <summary>
	/// Scales an authored inset to the current screen. minscreen cancels out, so ydashval ends up
	/// as pageres/buttonwidth and zval as pageres/buttonheight. Screen.width/ydashval and
	/// Screen.width/zval then give the authored size times Screen.width/pageres, with the aspect
	/// ratio kept. Example: a 128 by 64 inset with pageres 1280 and minscreen 480 gives xval 2,
	/// xdashval 48, ydashval 10 and zval 20. On a 1920-wide screen the inset becomes 192 by 96.
	/// </summary>
	void buttoncalculations(float buttonwidth,float buttonheight,float pageres,float minscreen)
	{
		xfun(buttonwidth, buttonheight);
		xdashfun(buttonwidth,pageres,minscreen);
		ydashfun(minscreen ,xdashval);
		zfun();
	}
	/// <summary>
	/// Saves progress first, then lays out every texture, then starts the slide-in animations.
	/// </summary>
	void Start () {
		levelcomplete = true;
		nextlevel = JControlledCar.currentlevel;
		
		unlocklevel = nextlevel;
		unlocklevel++;
		
		// showRating sets levelscore and the star flags for this run before the points are added.
		showRating();
		// The saved score is a running total: this run's levelscore is added to the stored value,
		// which reads as 0 if the key doesn't exist yet.
		PlayerPrefs.SetInt(gameEnum.Score,PlayerPrefs.GetInt(gameEnum.Score)+levelscore);
		
		// Only raises the stored unlock count. Finishing level 3 stores 4 when 3 is saved, but
		// leaves a saved 6 unchanged.
		if(unlocklevel >PlayerPrefs.GetInt(gameEnum.LevelsUnlocked))
		{
			PlayerPrefs.SetInt(gameEnum.LevelsUnlocked,unlocklevel);			
		}
		
		
		//......... background ..........//........ background ..........//........ background ..........//........ background ..........//........ background ..........//........ background ..........
		background=GameObject.Find("BG").GetComponent<GUITexture>();
		// Stretches the background over the whole screen, in pixels.
		background.pixelInset=new Rect(0,0,Screen.width,Screen.height);

		//......... ratecontroller ..........//........ ratecontroller ..........//........ ratecontroller ..........//........ ratecontroller ..........//........ ratecontroller ..........//........ ratecontroller ..........//
		rateUs=GameObject.Find("completetext").GetComponent<GUITexture>();

		rateUs.transform.position=_initratepos;

		// The authored inset is read here before the next line overwrites it, so running this
		// layout a second time would scale an already scaled inset.
		buttoncalculations(rateUs.gameObject.GetComponent<GUITexture>().pixelInset.width, rateUs.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280, 480);

		rateUs.pixelInset=new Rect(0,0,Screen.width/ydashval,Screen.width/zval);	

		title=GameObject.Find("title").GetComponent<GUITexture>();		
		// The title, next, fb, level box, level text, leaderboard, Google, achievements and star
		// sizes are plain fractions of the screen, not scaled from their authored size.
		title.pixelInset=new Rect(0,0,Screen.width/4,Screen.height/10);
		
		//......... button ..........//........ button ..........//........ button ..........//........ button ..........//........ button ..........//........ button ..........
		next=GameObject.Find("nextlevel").GetComponent<GUITexture>();
		next.pixelInset=new Rect(0,0,Screen.width/10,Screen.width/12);

		//......... button ..........//........ button ..........//........ button ..........//........ button ..........//........ button ..........//........ button ..........
		home=GameObject.Find("home").GetComponent<GUITexture>();
		home.transform.position=_inithomepos;
		buttoncalculations(home.gameObject.GetComponent<GUITexture>().pixelInset.width,home.gameObject.GetComponent<GUITexture>().pixelInset.height,1280,480);
		home.pixelInset=new Rect(0,0,Screen.width/ydashval,Screen.width/zval);
		
		//......... button ..........//........ button ..........//........ button ..........//........ button ..........//........ button ..........//........ button ..........
		mgames=GameObject.Find("mgames").GetComponent<GUITexture>();
		mgames.transform.position=_initmgpos;

		buttoncalculations(mgames.gameObject.GetComponent<GUITexture>().pixelInset.width, mgames.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280, 480);
		mgames.pixelInset=new Rect(0,0,Screen.width/ydashval,Screen.width/zval);

		//......... button ..........//........ button ..........//........ button ..........//........ button ..........//........ button ..........//........ button ..........
		retry=GameObject.Find("retry").GetComponent<GUITexture>();
		retry.transform.position=_initreplaypos;
		
		buttoncalculations(retry.gameObject.GetComponent<GUITexture>().pixelInset.width, retry.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280, 480);
		retry.pixelInset=new Rect(0,0,Screen.width/ydashval,Screen.width/zval);
		
		//......... _winboard ..........//........ _winboard ..........//....... _wienboard ..........//........ _winboard ..........//........ _winboard ..........
		winboard=GameObject.Find("winboard").GetComponent<GUITexture>();		
		winboard.transform.position=_initwinpos;

		buttoncalculations(winboard.gameObject.GetComponent<GUITexture>().pixelInset.width, winboard.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280, 480);
		winboard.pixelInset=new Rect(0,0,Screen.width/ydashval,Screen.width/zval);
		
		
		//......... facebook ..........//........ facebook ..........//........ facebook ..........//........ facebook ..........//........ facebook ..........//........ facebook ..........//......
		fb=GameObject.Find("fb").GetComponent<GUITexture>();
		fb.pixelInset=new Rect(0,0,Screen.width/3,Screen.width/13);
		
		//......... level combox ..........//........ levelcombox ..........//........ levelcombox ..........//........ levelcombox ..........
		lvlcombox=GameObject.Find("innerbox").GetComponent<GUITexture>();
		lvlcombox.pixelInset=new Rect(0,0,Screen.width/1.35f,Screen.height/1.1f);
		
		//......... level text ..........//........ level text ..........//........ level text ..........//........ level text ..........
		lvltext=GameObject.Find("leveltext").GetComponent<GUITexture>();
		lvltext.pixelInset=new Rect(0,0,Screen.width/1.5f,Screen.width/6);
		
		//......... game center ..........//........ game center ..........//........ game center ..........//........ game center ..........//........ game center ..........//........ game center ..........
		lboard=GameObject.Find("lBorad").GetComponent<GUITexture>();
		lboard.transform.position=_initlboardpos;

		lboard.pixelInset=new Rect(0,0,Screen.width/12,Screen.width/14);
			

		google=GameObject.Find("google").GetComponent<GUITexture>();

		google.transform.position=_initgpos;

		google.pixelInset=new Rect(0,0,Screen.width/5,Screen.width/20);
	

	  	achiev=GameObject.Find("Achievements").GetComponent<GUITexture>();
	  	achiev.transform.position=_initachpos;

	  	achiev.pixelInset=new Rect(0,0,Screen.width/12,Screen.width/14);
	
		//......... stars ..........//........ stars ..........//........ stars ..........//........ stars ..........//........ stars ..........//........ stars ..........//........ stars ..........
		star1=GameObject.Find("1star").GetComponent<GUITexture>();		
		star1.pixelInset=new Rect(0,0,Screen.width/2.5f,Screen.height/5);
		
		star2=GameObject.Find("2star").GetComponent<GUITexture>();		
		star2.pixelInset=new Rect(0,0,Screen.width/2.5f,Screen.height/5);
		
		star3=GameObject.Find("3star").GetComponent<GUITexture>();	
		star3.pixelInset=new Rect(0,0,Screen.width/2.5f,Screen.height/5);

		//...........animation effects ............//...........animation effects ............//...........animation effects ............//...........animation effects ............//	
		iTween.FadeTo(background.gameObject,iTween.Hash("alpha",1,"time",0.5,"delay",0,"easetype","easeincubic"));

		iTween.MoveTo(winboard.gameObject,iTween.Hash("x",_winboardpos.x,"y",_winboardpos.y,"z",_winboardpos.z,"time",0.5,"delay",0));

		iTween.FadeTo(title.gameObject,iTween.Hash("alpha",1,"time",1,"delay",0.2,"easetype","easeincubic"));

		iTween.ScaleTo(title.gameObject,iTween.Hash("x",0.1,"y",0.1,"time",1,"delay",0,"easetype","easeOutElastic"));
		
		// Only y is animated for the title, next, level box and stars, so they keep the x they
		// have in the scene.
		iTween.MoveTo(title.gameObject,iTween.Hash("y",_titlePos.y,"time",1,"delay",0,"easetype","easeOutElastic"));
		
		iTween.MoveTo(lvlcombox.gameObject,iTween.Hash("y",_lvlconboxpos.y,"time",0.5,"delay",1,"easetype","easeOutQuint"));

		iTween.MoveTo(home.gameObject,iTween.Hash("x",_homepos.x,"y",_homepos.y,"z",_homepos.z,"time",0.5,"delay",1,"easetype","easeOutQuint"));

		iTween.MoveTo(retry.gameObject,iTween.Hash("x",_retrypos.x,"y",_retrypos.y,"z",_retrypos.z,"time",0.75,"delay",1,"easetype","easeOutQuint"));

		iTween.MoveTo(mgames.gameObject,iTween.Hash("x",_mgamespos.x,"y",_mgamespos.y,"z",_mgamespos.z,"time",1,"delay",1,"easetype","easeOutQuint"));

		iTween.MoveTo(next.gameObject,iTween.Hash("y",_nextpos.y,"time",1.5,"delay",1,"easetype","easeOutQuint"));

		iTween.MoveTo(fb.gameObject,iTween.Hash("x",_fbpos.x,"y",_fbpos.y,"z",_fbpos.z,"time",0.5,"delay",1,"easetype","easeOutQuint"));

		iTween.MoveTo(lvltext.gameObject,iTween.Hash("x",_lvltxtpos.x,"y",_lvltxtpos.y,"z",_lvltxtpos.z,"time",0.5,"delay",1,"easetype","easeOutQuint"));

		iTween.MoveTo(lboard.gameObject,iTween.Hash("x",_lboardpos.x,"y",_lboardpos.y,"z",_lboardpos.z,"time",0.5,"delay",1,"easetype","easeOutQuint"));
		
		iTween.MoveTo(google.gameObject,iTween.Hash("x",_googlepos.x,"y",_googlepos.y,"z",_googlepos.z,"time",0.5,"delay",1,"easetype","easeOutQuint"));

		iTween.MoveTo(achiev.gameObject,iTween.Hash("x",_achpos.x,"y",_achpos.y,"z",_achpos.z,"time",0.5,"delay",1,"easetype","easeOutQuint"));
	
		iTween.MoveTo(rateUs.gameObject,iTween.Hash("x",_ratepos.x,"y",_ratepos.y,"z",_ratepos.z,"time",0.5,"delay",1,"easetype","easeOutQuint"));

		// Only the star chosen by showRating is moved; the other two stay where the scene places
		// them.
		if(draw1Stars){
			iTween.MoveTo(star1.gameObject,iTween.Hash("y",_star1pos.y,"time",0.5,"delay",1,"easetype","easeOutQuint"));
		}else if(draw2Stars){
			iTween.MoveTo(star2.gameObject,iTween.Hash("y",_star2pos.y,"time",0.5,"delay",1,"easetype","easeOutQuint"));
		}else if(draw3Stars){
			iTween.MoveTo(star3.gameObject,iTween.Hash("y",_star3pos.y,"time",0.5,"delay",1,"easetype","easeOutQuint"));
		}

	}

	/// <summary>
	/// Called from Update each frame, so once GSConfig.isSignG is true the signed-in texture is
	/// reassigned on every call.
	/// </summary>
	void checklogin(){
				if(!GSConfig.isSignG){					
				}
				if(GSConfig.isSignG)google.GetComponent<GUITexture>().texture = GsignedIn;
	}

		void OnDisable()
		{
		}
		void Update () {
			checklogin();
			if(Input.GetMouseButtonDown(0))
			{
				MovementControl(Input.mousePosition);        
			}
			
			// secondsLeft is a local that restarts at 2 on every frame. The test therefore holds
			// on every frame once Time.time, the seconds since startup, reaches 2, and scoreDelay
			// is set on each such frame.
			float secondsLeft = 2;
			secondsLeft -= Time.time;
			if(secondsLeft <= 0)
			{   
				scoreDelay=true;
				secondsLeft = 2;
			}
		}

		//....... rating star populate.............//....... rating star populate.............//....... rating star populate.............
		void showRating(){
			print("On ShowRating Fun");
		
			// The time comes from JControlledCar.timeseconds. Under 30 seconds gives three stars
			// and 500 points, 30 to 120 gives two stars and 200, and over 120 gives one star and
			// 100. Example: 45 seconds sets draw2Stars and a levelscore of 200.
			_totalSecs = Math.Abs (JControlledCar.timeseconds);

			print ("time"+_totalSecs);

			// 30 and 120 themselves rate as two stars. Math.Abs makes a negative time rate the same
			// as a positive one.
			if(_totalSecs >= 30 && _totalSecs <= 120)
			{	
				
				draw2Stars =true;
				levelscore = 200;				
			}else if(_totalSecs > 120){
				
				draw1Stars =true;
				levelscore = 100;				
			}else if(_totalSecs < 30){
				print("GREAT.....SHOW 5 STARS");
				draw3Stars =true;
				levelscore = 500;
			}
		}
		//....................ScoreBoard display...........//....................ScoreBoard display...........//........... ScoreBoard display.............//
		void OnGUI()
		{
			//.....Score TextStyle ......//.....Score TextStyle ......//.....Score TextStyle ......//.....Score TextStyle ......//.....Score TextStyle ......//
			textStyle.fontSize = 20;
			// Only configures textStyle on each GUI pass; no text is drawn with it here.
			textStyle.normal.textColor = Color.white;
			textStyle.font = scoreFont;
	
		}	
		//............authentication Success.............//............authentication Success.............//............authentication Success.............//............authentication Success.............//............authentication Success.............//
		void authenticationSucceededEvent(string param)
		{
			// Marks the player as signed in and shows the signed-in texture at once, so the button
			// changes even before the next Update.
			Debug.Log("authenticationSucceededEvent: " + param);
			
			google.GetComponent<GUITexture>().texture= GsignedIn;
			GSConfig.isSignG = true;
			checklogin();
		}



		/// <summary>
		/// position is Input.mousePosition, in pixels from the bottom-left corner, the same space
		/// GetScreenRect uses. Each button is tested with its own if, so a click inside overlapping
		/// rects runs every matching action.
		/// </summary>
		void MovementControl(Vector2 position) {
						        
						        // home button handling.................................................//
						        if(home.GetScreenRect().Contains(position))
						        {						       
							       Application.LoadLevel("controlspage");						       
						        }
						        // replay button handling...............................................//	
						        if(retry.GetScreenRect().Contains(position))
						        {
								// Loading.levelName is set before the Loading scene loads and is
								// built from the current level number, for example Level4 after
								// level 4.
								Loading.levelName ="Level"+JControlledCar.currentlevel;
							       Application.LoadLevel("Loading");							      
						        }
						        // next button handling: level 10 is the last, so it opens level selection.//
						        if(next.GetScreenRect().Contains(position))
						        {
							       Application.LoadLevel("levelselectionpage");
						        }
						        // more games button handling...........................................//
						        if(mgames.GetScreenRect().Contains(position))
						        {
								// More games runs on every click inside its rect; only the rate
								// button is limited to one use.
								AdManager.instance.ShowMoreGames();
								mgamesclicked=true;
						        }
						        // rate us button handling..............................................//
						        if(rateUs.GetScreenRect().Contains(position) && rateUsclicked == false)
						        {
							        Application.OpenURL("market://details?id=com.example.bombtransport3d");
									
							        rateUsclicked = true;
						        }    
						        // google button handling...............................................//
						        if(google.GetScreenRect().Contains(position))
						        {
						        }    
								// leader board button handling...............................................//
						        if(lboard.GetScreenRect().Contains(position))
						        {
						        }    
						        // achivement button handling...............................................//
						        if(achiev.GetScreenRect().Contains(position))
						        {
						        }      
						       if(fb.GetScreenRect().Contains(position))
								{
									// Passes 0 to AdManager.FacebookShare on every click inside
									// the fb rect.
									AdManager.instance.FacebookShare(0);
									
								}  
						     }
}
