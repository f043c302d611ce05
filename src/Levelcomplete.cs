/*
 * Runs the level-complete screen. On start it turns the finish time into a medal and a score, adds
 * that score to the saved total, and raises the saved unlocked-level count. It then sizes each
 * GUITexture it finds by scene name in proportion to screen width and slides it from an off-screen
 * spot to its final viewport position after a one-second delay. Update and the click routing use
 * the textures that Start looks up, so Start has to run first. Each frame a mouse press is checked
 * against the button rectangles, which load scenes or call AdManager, while a delayed coroutine
 * fills in the score texts.
 */
using UnityEngine;
using System.Collections;

public class  Levelcomplete: MonoBehaviour {
	private GUITexture background;	
	private GUITexture rateUs;
	private GUITexture lboard; 
	private GUITexture google; 
	private GUITexture achiev; 
	private GUITexture home; 
	private GUITexture retry; 
	private GUITexture lvlcompleteboard; 
	private GUITexture lvlcombox;
	private GUITexture next;
	private GUITexture title;
	private GUITexture mgames;
	private GUITexture fb;
	
	private GUITexture lvltext;
	private GUITexture bronze;
	private GUITexture silver;
	private GUITexture gold;
	
	private GUITexture notSignedIn;
	public Texture2D GsignedIn;
	
	int nextlevel;
	/// <summary>
	/// Assigned in the Inspector rather than found by name in Start, so it must be set on the
	/// component or Start fails when it reads its pixelInset.
	/// </summary>
	public GUITexture whatsapp;

	/// <summary>
	/// Results of buttoncalculations, overwritten on each call; Start reads ydashval and zval
	/// straight after every call, before the next texture is measured.
	/// </summary>
	private float zval;
	private float xval;
	private float xdashval;
	private float ydashval;
	private float buttonwidth;
	private float buttonheight;
	
	private float pageres;
	private float minscreen;
	
	/// <summary>
	/// Starting positions in viewport units, mostly outside the 0 to 1 range (x of 2 or -1, y of -1
	/// or 2), so elements begin off-screen before the tweens in Start move them in.
	/// </summary>
	private Vector3 _inithomepos = new Vector3(2.0f, 0.8f, 1.0f);
	private Vector3 _initlboardpos = new Vector3 (28.0f, 0.3f, 1.0f);
	private Vector3 _initachpos = new Vector3(2.0f,  0.55f, 1.0f);
	private Vector3 _initgpos = new Vector3(-1.0f,  0.6f, 2.0f);
	private Vector3 _initfbpos = new Vector3(-1.0f,  0.4f, 1.0f);
	private Vector3 _initretrypos = new Vector3(0.22f,  -1.0f, 1.0f);
	private Vector3 _initnextpos = new Vector3(0.42f,  -1.0f, 1.0f);
	private Vector3 _initmgamespos = new Vector3(0.652f,  -1.0f, 1.0f);
	private Vector3 _initlvlcomplBoardpos = new Vector3(0.1f,  2.0f, 0.0f);
	private Vector3 _initgoldpos = new Vector3 (2.0f, 0.33f, 1.0f);
	private Vector3 _initsilverpos = new Vector3 (2.0f, 0.33f, 1.0f);
	private Vector3 _initbronzepos = new Vector3 (2.0f, 0.33f, 1.0f);

	//Actual locations- Final one
	private Vector3 _backgroundpos = new Vector3 (-0.03f, 0f, 0f);
	private Vector3 _titlePos = new Vector3(0.12f, 0.79f, 1.0f);
	private Vector3 _lvlconboxpos = new Vector3(0.01f, 0.079f, 1.0f);
	private Vector3 _homepos = new Vector3(0.88f, 0.75f, 1.0f);
	private Vector3 _retrypos = new Vector3(0.22f,  0.22f, 1.0f);
	private Vector3 _mgamespos = new Vector3(0.652f,  0.22f, 1.0f);
	private Vector3 _nextpos = new Vector3(0.42f,  0.22f, 1.0f);
	private Vector3 _fbpos = new Vector3(0.525f, 0.35f, 1.0f);
	private Vector3 _lvlcomplBoardpos = new Vector3(0.1f,  0.15f, 0.0f);
	private Vector3 _lvltxtpos = new Vector3(0.06f, 0.68f, 1.0f);
	private Vector3 _lboardpos = new Vector3 (0.28f, -0.0f, 1.0f);
	private Vector3 _googlepos = new Vector3(0.15f, 0.1f, 2.0f);
	private Vector3 _achpos = new Vector3(0.15f,  -0.0f, 1.0f);
	private Vector3 _ratepos = new Vector3(0.2f,  0.5f, 1.0f);
	/// <summary>
	/// All three medals share one final spot, so only one of them is tweened in, chosen by the flag
	/// showRating sets.
	/// </summary>
	private Vector3 _bronzepos = new Vector3(0.6f, 0.48f, 1.0f);
	private Vector3 _silverpos = new Vector3(0.6f, 0.48f, 1.0f);
	private Vector3 _goldpos = new Vector3(0.6f, 0.48f, 1.0f);
	float _totalSecs;
	int Score;
	public static int levelscore;
	int timebonus;
	public string medalname;
	public static bool levelcomplete;
	public static  int unlocklevel;
	public static int maxunlocked;
	bool scoreDelay;
	bool dispscore;
	private bool draw2Stars;
	private bool draw3Stars;
	private bool draw1Stars;
	
	private GUIStyle textStyle = new GUIStyle();
	public Font scoreFont;
	public GameObject MedalNameText;
	public GameObject LevelScoreText;
	public GameObject TimeBonusText;
	public GameObject TotalScoreText;
	private bool rateUsclicked;
	private bool mgamesclicked;
	/// <summary>
	/// With width w and height h, xval is w/h, for example 200/100 = 2.
	/// </summary>
	private void xfun(float buttonwidth, float buttonheight){
		this.xval = buttonwidth/buttonheight;
	}
	/// <summary>
	/// xdashval is w*480/1280; for w = 200 that is 75.
	/// </summary>
	private void xdashfun(float buttonwidth, float pageres, float minscreen){
		this.xdashval = buttonwidth*minscreen/pageres;
	}
	/// <summary>
	/// ydashval is 480/xdashval, which simplifies to 1280/w; for w = 200 that is 6.4.
	/// </summary>
	private void ydashfun(float minscreen, float xdashval){
		this.ydashval = minscreen/xdashval;
	}
	/// <summary>
	/// zval is (w/h)*(1280/w), which simplifies to 1280/h; for h = 100 that is 12.8.
	/// </summary>
	private void zfun(){
		this.zval = xval*ydashval;
	}
	/// <summary>
	/// Must run before the caller overwrites pixelInset, because it is given the texture's authored
	/// size. Dividing Screen.width by ydashval and zval gives Screen.width*w/1280 by
	/// Screen.width*h/1280, so the texture keeps its aspect ratio and scales with screen width. The
	/// 480 cancels out. With w = 200, h = 100 and Screen.width = 1920, the result is 300 by 150.
	/// </summary>
	private void buttoncalculations(float buttonwidth, float buttonheight, float pageres, float minscreen){
		xfun (buttonwidth, buttonheight);
		xdashfun (buttonwidth, pageres, minscreen);
		ydashfun (minscreen, xdashval);
		zfun ();
	}
	void Start () {
		levelcomplete = true;
		nextlevel=JControlledCar.currentlevel;
		unlocklevel=nextlevel;
		unlocklevel++;
		// Has to run before the score is saved and before a medal is chosen below, since it sets
		// levelscore, timebonus and the star flags.
		showRating();
		
		// The bonus is added to the stored total each time this scene starts. A 45 s finish adds
		// 200 + 200.
		PlayerPrefs.SetInt (	gameEnum.Score, PlayerPrefs.GetInt (gameEnum.Score) + levelscore + timebonus);
		// Unlock next level
		if (unlocklevel > PlayerPrefs.GetInt (gameEnum.LevelsUnlocked)) {

			PlayerPrefs.SetInt (	gameEnum.LevelsUnlocked, unlocklevel);
		}		
		background = GameObject.Find("BG").GetComponent<GUITexture>();
		// The scaled size is not used for the background; it is stretched to cover the whole
		// screen on the next line.
		buttoncalculations (background.gameObject.GetComponent<GUITexture>().pixelInset.width,background.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280.0f, 480.0f);
		background.pixelInset = new Rect(0.0f, 0f , Screen.width, Screen.height);
		
		lvlcompleteboard = GameObject.Find("levelcompleteboard").GetComponent<GUITexture>();
		lvlcompleteboard.transform.position = _initlvlcomplBoardpos;
		buttoncalculations (lvlcompleteboard.gameObject.GetComponent<GUITexture>().pixelInset.width,lvlcompleteboard.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280.0f, 480.0f);
		lvlcompleteboard.pixelInset = new Rect( 0f, 0.0f, Screen.width/ydashval, Screen.width/zval);
		
		next = GameObject.Find("nextlevel").GetComponent<GUITexture>();
		next.transform.position = _initnextpos;
		buttoncalculations (next.gameObject.GetComponent<GUITexture>().pixelInset.width,next.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280.0f, 480.0f);
		next.pixelInset = new Rect(0f, 0f, Screen.width/ydashval, Screen.width/zval);
		
		home = GameObject.Find("home").GetComponent<GUITexture>();
		home.transform.position = _inithomepos;
		buttoncalculations (home.gameObject.GetComponent<GUITexture>().pixelInset.width,home.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280.0f, 480.0f);
		home.pixelInset = new Rect(0f, 0f, Screen.width/ydashval, Screen.width/zval);
		
		buttoncalculations (whatsapp.gameObject.GetComponent<GUITexture>().pixelInset.width,whatsapp.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280.0f, 480.0f);
		whatsapp.pixelInset = new Rect(0f, 0f, Screen.width/ydashval, Screen.width/zval);
		
		mgames = GameObject.Find("mgames").GetComponent<GUITexture>();
		mgames.transform.position = _initmgamespos;
		buttoncalculations (mgames.gameObject.GetComponent<GUITexture>().pixelInset.width,mgames.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280.0f, 480.0f);
		mgames.pixelInset = new Rect(0f, 0f, Screen.width/ydashval, Screen.width/zval);
		
		retry = GameObject.Find("retry").GetComponent<GUITexture>();
		retry.transform.position = _initretrypos;
		buttoncalculations (retry.gameObject.GetComponent<GUITexture>().pixelInset.width, retry.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280.0f, 480.0f);
		retry.pixelInset = new Rect(0f, 0f, Screen.width/ydashval, Screen.width/zval);
		
		fb = GameObject.Find("fb").GetComponent<GUITexture>();
		fb.transform.position = _initfbpos;
		buttoncalculations (fb.gameObject.GetComponent<GUITexture>().pixelInset.width, fb.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280.0f, 480.0f);
		fb.pixelInset = new Rect(0f, 0f, Screen.width/ydashval, Screen.width/zval);
		
		lvlcombox = GameObject.Find("innerbox").GetComponent<GUITexture>();
		buttoncalculations (lvlcombox.gameObject.GetComponent<GUITexture>().pixelInset.width,lvlcombox.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280.0f, 480.0f);
		lvlcombox.pixelInset = new Rect(0f, 0f, Screen.width/ydashval, Screen.width/zval);
		
		
		lboard = GameObject.Find("lBorad").GetComponent<GUITexture>();
		lboard.transform.position = _initlboardpos;
		buttoncalculations (lboard.gameObject.GetComponent<GUITexture>().pixelInset.width,lboard.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280.0f, 480.0f);
		lboard.pixelInset = new Rect(0f, 0f, Screen.width/ydashval, Screen.width/zval);
		
		google = GameObject.Find("google").GetComponent<GUITexture>();
		google.transform.position = _initgpos;
		buttoncalculations (google.gameObject.GetComponent<GUITexture>().pixelInset.width,google.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280.0f, 480.0f);
		google.pixelInset = new Rect(0f, 0f, Screen.width/ydashval, Screen.width/zval);
		
		achiev = GameObject.Find("Achievements").GetComponent<GUITexture>();
		achiev.transform.position = _initachpos;
		buttoncalculations (achiev.gameObject.GetComponent<GUITexture>().pixelInset.width, achiev.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280.0f, 480.0f);
		achiev.pixelInset = new Rect(0f, 0f, Screen.width/ydashval, Screen.width/zval);
		
		bronze = GameObject.Find("medalbronze").GetComponent<GUITexture>();
		bronze.transform.position = _initbronzepos;
		buttoncalculations (bronze.gameObject.GetComponent<GUITexture>().pixelInset.width, bronze.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280.0f, 480.0f);
		bronze.pixelInset = new Rect(0f, 0f, Screen.width/ydashval, Screen.width/zval);
		
		silver = GameObject.Find("medalsilver").GetComponent<GUITexture>();
		silver.transform.position = _initsilverpos;
		buttoncalculations (silver.gameObject.GetComponent<GUITexture>().pixelInset.width, silver.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280.0f, 480.0f);
		silver.pixelInset = new Rect(0f, 0f, Screen.width/ydashval, Screen.width/zval);
		
		gold = GameObject.Find("medalgold").GetComponent<GUITexture>();
		gold.transform.position = _initgoldpos;
		buttoncalculations (gold.gameObject.GetComponent<GUITexture>().pixelInset.width, gold.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280.0f, 480.0f);
		gold.pixelInset = new Rect(0f, 0f, Screen.width/ydashval, Screen.width/zval);
		
		// Every tween waits 1 s before starting. Where x, y or z is left out of the hash, that
		// axis keeps its starting value.
		iTween.MoveTo(lvlcombox.gameObject, iTween.Hash("y", _lvlconboxpos.y, "time", .50f, "delay", 1.0f, "easetype", "easeOutQuint" ));
		
		iTween.MoveTo(home.gameObject, iTween.Hash("z", _homepos.z,  "x", _homepos.x, "y", _homepos.y, "time", .5f, "delay", 1.0f, "easetype", "easeOutQuint"));
		
		// Only x changes here, to 0.40; y and z stay wherever the object was placed in the scene.
		iTween.MoveTo(whatsapp.gameObject, iTween.Hash( "x", 0.40, "time", .5f, "delay", 1.0f, "easetype", "easeOutQuint"));
		
		iTween.MoveTo(retry.gameObject, iTween.Hash("z", _retrypos.z,"x", _retrypos.x, "y", _retrypos.y, "time", .75f, "delay", 1.0f, "easetype", "easeOutQuint"));
		
		iTween.MoveTo(mgames.gameObject, iTween.Hash("z", _mgamespos.z,"x", _mgamespos.x, "y", _mgamespos.y, "time", 1.0f, "delay", 1.0f, "easetype", "easeOutQuint"));
		
		iTween.MoveTo(next.gameObject, iTween.Hash("z", _nextpos.z,"x", _nextpos.x, "y", _nextpos.y, "time", 1.0f, "delay", 1.0f, "easetype", "easeOutQuint"));
		
		iTween.MoveTo(fb.gameObject, iTween.Hash("x", _fbpos.x, "y", _fbpos.y, "time", .5f, "delay", 1.0f, "easetype", "easeOutQuint"));
		
		iTween.MoveTo(lvlcompleteboard.gameObject, iTween.Hash("z", _lvlcomplBoardpos.z,"x", _lvlcomplBoardpos.x, "y", _lvlcomplBoardpos.y, "time", .5f, "delay", 1.0f, "easetype", "easeOutQuint"));
		
		iTween.MoveTo(lboard.gameObject, iTween.Hash("z", _lboardpos.z, "x", _lboardpos.x, "y", _lboardpos.y, "time", .5f,"delay", 1.0f, "easetype", "easeOutQuint" ));
		
		iTween.MoveTo(google.gameObject, iTween.Hash("x", _googlepos.x, "y", _googlepos.y, "time", .5f,"delay", 1.0f, "easetype", "easeOutQuint" ));
		
		iTween.MoveTo(achiev.gameObject, iTween.Hash("z", _achpos.z,"x", _achpos.x, "y", _achpos.y, "time", .5f, "delay", 1.0f, "easetype", "easeOutQuint" ));
		
		// showRating sets at most one of these flags, so at most one medal slides in.
		if (draw1Stars)
		{
			iTween.MoveTo(bronze.gameObject, iTween.Hash("x", _bronzepos.x, "y", _bronzepos.y, "time", .5f,"delay", 1.0f, "easetype", "easeOutQuint" ));
		}
		else if (draw2Stars)
		{
			iTween.MoveTo(silver.gameObject, iTween.Hash("x", _silverpos.x, "y", _silverpos.y, "time", .5f, "delay", 1.0f, "easetype", "easeOutQuint" ));
		}
		else if (draw3Stars)
		{
			iTween.MoveTo(gold.gameObject, iTween.Hash("x", _goldpos.x, "y", _goldpos.y, "time", .5f,  "delay", 1.0f, "easetype", "easeOutQuint" ));
		}
		
		StartCoroutine("levelcompleteadd");
	}
	/// <summary>
	/// Waits 2 s and then passes the current level and the saved total score, which already
	/// includes this level's points, to AdManager for the level-complete page.
	/// </summary>
	IEnumerator levelcompleteadd(){
		yield return new WaitForSeconds(2.0f);
		AdManager.instance.RunActions(AdManager.PageType.LC,JControlledCar.currentlevel,PlayerPrefs.GetInt(gameEnum.Score));
	}
	/// <summary>
	/// Runs every frame from Update, so the Google button switches to the signed-in texture as soon
	/// as the shared flag turns true.
	/// </summary>
	void checklogin(){
		if (GSConfig.isSignG==true){
			google.GetComponent<GUITexture>().texture =GsignedIn;
		}
	}
	void OnDisable () {
	}
	
	
	/// <summary>
	/// Clicks are only checked on the frame the left button goes down, so holding it does not
	/// repeat the action.
	/// </summary>
	void Update () {
		
		
		checklogin();
		
		if (Input.GetMouseButtonDown(0)) {
			MovementControl(Input.mousePosition);        
		}
		float waitTime = 2.0f;
		waitTime -= Time.time;
		
		
		if (waitTime <= 0){
			scoreDelay = true;
			waitTime = 2.0f;
		}
		
		
		
	}
	
	void showRating(){
		print("On ShowRating Fun");

		// The absolute value is used, so a negative time is rated as its positive. Under 30 s
		// gives Gold (500+500), 30 to 120 s gives Silver (200+200), and over 120 s gives
		// Bronze (100+100). A 45 s run adds 400 to the total.
		_totalSecs = Mathf.Abs (JControlledCar.timeseconds);
		print ("time"+_totalSecs);
		
		if (_totalSecs >= 30 && _totalSecs<=120){
			draw2Stars = true;
			levelscore = 200;
			timebonus = 200;
			medalname = "Silver";
		}
		else if (_totalSecs>120){
			draw1Stars =true;
			medalname = "Bronze";
			levelscore = 100;
			timebonus = 100;
		}
		else if (_totalSecs< 30){
			print("GREAT.....SHOW 5 STARS");
			draw3Stars = true;
			medalname = "Gold";
			levelscore = 500;
			timebonus = 500;
		}
	}
		/// <summary>
		/// Writes the medal name, level score, time bonus and saved total into their UI Text
		/// objects half a second after it starts. The total is read from PlayerPrefs, so it is the
		/// sum Start stored.
		/// </summary>
		IEnumerator delayforscoredisplay()
		{
		yield return new WaitForSeconds(0.5f);
		MedalNameText.GetComponent<UnityEngine.UI.Text>().text = string.Empty+medalname;
		LevelScoreText.GetComponent<UnityEngine.UI.Text>().text = string.Empty+levelscore;
		TimeBonusText.GetComponent<UnityEngine.UI.Text>().text = string.Empty+timebonus;
		TotalScoreText.GetComponent<UnityEngine.UI.Text>().text = string.Empty+PlayerPrefs.GetInt(gameEnum.Score);
	}
	/// <summary>
	/// Sets the font size to one twenty-fifth of the screen height (for example 1080/25 gives 43)
	/// and starts the score coroutine again on every OnGUI call.
	/// </summary>
	void OnGUI ()
	{
		textStyle.fontSize=Screen.height/25;
		textStyle.normal.textColor=Color.white;
		textStyle.font = scoreFont;
		
		StartCoroutine("delayforscoredisplay");
	}
	/// <summary>
	/// Also sets GSConfig.isSignG, so checklogin keeps showing the signed-in texture on later
	/// frames.
	/// </summary>
	private void authenticationSucceededEvent(string param)
	{
		Debug.Log("authenticationSucceededEvent: " + param);
		
		google.GetComponent<GUITexture>().texture =GsignedIn;
		GSConfig.isSignG=true;
		
	}
	/// <summary>
	/// The position is in screen pixels, the same space GetScreenRect uses. Each check is a
	/// separate if rather than else-if, so a point inside two overlapping rectangles sets off both
	/// actions in the same click.
	/// </summary>
	void MovementControl(Vector2 position) {
		
		
		
		if (home.GetScreenRect().Contains(position)) {
			Application.LoadLevel("controlspage");
			
		}
		
		if (whatsapp.GetScreenRect().Contains(position)) {
			AdManager.instance.FacebookShare(0);
			
		}
		
		// Reloads the same level through the Loading scene, which reads the static
		// Loading.levelName.
		if (retry.GetScreenRect().Contains(position)) {
			Loading.levelName = "Level"+JControlledCar.currentlevel;
			Application.LoadLevel("Loading");
			
		}
		
		// Uses the level number saved in Start; current level 3 gives "Level4". It then opens the
		// level selection page with that name preselected instead of loading the level directly.
		if (next.GetScreenRect().Contains(position)) {
			nextlevel++;
			Loading.levelName = "Level"+nextlevel;
			selectlevel.kklevelname = Loading.levelName;
			Application.LoadLevel("levelselectionpage");
		}
		
		if (mgames.GetScreenRect().Contains(position)) {
			AdManager.instance.ShowMoreGames();
			mgamesclicked = true;
			
		}
		
		if ( lboard.GetScreenRect().Contains( position )) {
			Debug.Log ("kk bribevia  show leaddddboard..");
		}
		
		if ( achiev.GetScreenRect().Contains( position )) {
			Debug.Log ("kk bribevia  show achivementss..");
		}
		
	}
	
	/// <summary>
	/// Public so a UI event can call it. It makes the same share call as the whatsapp button.
	/// </summary>
	public void FbSHareClicked(){
		Debug.Log("Fb share clcked");
		AdManager.instance.FacebookShare(0);
	}
}
