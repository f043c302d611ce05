/*
 * Runs the main menu. Start seeds default PlayerPrefs on first launch, counts menu showings, sizes
 * the GUITexture buttons as fractions of screen width, starts iTween moves for the title,
 * character, start object and buttons, and runs the ad manager's menu actions. Each left click is
 * checked two ways: a physics raycast for the 3D object named newStart, and screen-rect tests on
 * the GUITexture buttons. These load scenes, open the store page or show more games. OnGUI
 * prepares a score text style and can draw the stored score, and public methods forward button
 * events to AdManager.
 */
using UnityEngine;
using System.Collections;

public class menu : MonoBehaviour
{
	/// <summary>
	/// Static, so it survives scene loads and counts every Start of this menu in the session; this
	/// class never resets it.
	/// </summary>
	public static int showedtimes = 0;

	GameObject menuBg;
	GameObject newchar, newtitle, newstart;
	
	/// <summary>
	/// Reused by Update for each click's raycast.
	/// </summary>
	RaycastHit hit = new RaycastHit();
	Ray ray = new Ray();
	
	private GUITexture title, playBtn, settingsBtn, rateUsBtn, lBoard, achivements, google, parking, dlogo, storebtn, notSignedIn, moregames;
	public Texture2D GsignedIn;
	private GUITexture vehicletruck, soldier;
	bool mgamesclicked, rateUsclicked;
	
	Vector3 _playPos = new Vector3(0.455f, 0.040f, 2f);
	Vector3 _titlePos = new Vector3(-1.128037f, 13.39952f, 7.616004f);
	Vector3 _parkPos = new Vector3(0.145875f, 0.7f, 1f);
	Vector3 _dlogPos = new Vector3(0.145875f, 0.8f, 1f);
	Vector3 _settingsPos = new Vector3(-10.86f, 0.89f, 0f);
	Vector3 _mGamesPos = new Vector3(10.86f, 0.89f, 0);
	Vector3 _achivementsPos = new Vector3(-4.77f, 0.1f, 1f);
	Vector3 _lBoardsPos = new Vector3(-4.86f, 0.1f, 1f);
	Vector3 _googlePos = new Vector3(10.75f, 0.25f, 1f);
	Vector3 _storebtnPos = new Vector3(-14.33f, 0.05f, 1f);
	Vector3 _noadPos = new Vector3(-10.1f, 0.83f, 1f);
	Vector3 _truckpos = new Vector3(-0.038f, -0.031f, 1f);
	Vector3 _ratepos = new Vector3(10.86f, 0.89f, 0);
	Vector3 _soldierPos =new Vector3(6.75f, 6.45f, 4.2f);
	Vector3 _startpos = new Vector3(1f, 9f, 7f);
	
	float zval;
	float xval;
	
	float xdashval;
	float ydashval;
	
	float buttonwidth;
	float buttonheight;
	
	float pageres;
	float minscreen;

	float y;

	public Color selectedOverColor;
	
	public GUIStyle mgames;
	private GameObject tweenObject;
	private GUIStyle textStyle = new GUIStyle();

	/// <summary>
	/// Set true by showBtn 1.5 s after OnGUI starts it.
	/// </summary>
	private bool nowShowBtn;
	private bool dispscore;
	public Font scoreFont;

	void xfun(float buttonwidth, float buttonheight)
	{
		xval = buttonwidth / buttonheight;
	}
	
	void xdashfun(float buttonwidth, float pageres, float minscreen)
	{
		xdashval = buttonwidth * minscreen/pageres;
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
	/// Chains the four helpers in order, each reading what the previous one stored. ydashval ends
	/// as pageres/width and zval as pageres/height.
	/// </summary>
	void buttoncalculations(float buttonwidth, float buttonheight, float pageres, float minscreen)
	{
		xfun(buttonwidth, buttonheight);
		xdashfun(buttonwidth, pageres, minscreen);
		ydashfun(minscreen, xdashval);
		zfun();
	}
	
	// Use this for initialization
	void Start()
	{
		// Seeds defaults only when a key is missing, so later launches keep saved purchases and
		// unlocked levels.
		if (!PlayerPrefs.HasKey (gameEnum.vehicleBought)) {
			PlayerPrefs.SetString(gameEnum.vehicleBought, "10000");
		}
		
		if (!PlayerPrefs.HasKey (gameEnum.LevelsUnlocked)) {
			PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, 1);
		}

		Debug.Log ("Vehicles Prefs::" + PlayerPrefs.GetString (gameEnum.vehicleBought));
		
		showedtimes++;
        newchar = GameObject.Find("newchar");
		newtitle = GameObject.Find ("newtitle");
		newstart = GameObject.Find ("newStart");

        settingsBtn = GameObject.Find("SettingsBtn").GetComponent<GUITexture>();
        // Screen.width is an int, so dividing by int literals truncates: at 1366 wide this is 136
        // by 124 pixels.
        settingsBtn.pixelInset = new Rect(0.00f, 0.0f, Screen.width / 10, Screen.width / 11);

        rateUsBtn = GameObject.Find("rateUs").GetComponent<GUITexture>();
        // Float divisors keep fractions: at 1280 wide this is about 241.5 by 63.7 pixels.
        rateUsBtn.pixelInset = new Rect(0, 0, (Screen.width / 2.65f) / 2, (Screen.width / 10.05f) / 2);

        storebtn = GameObject.Find("storebtn").GetComponent<GUITexture>();
        storebtn.pixelInset = new Rect(0f, 0f, Screen.width / 9,  Screen.width / 11);

        lBoard = GameObject.Find("lBoard").GetComponent<GUITexture>();
        lBoard.pixelInset = new Rect(0.0f, 0.0f, Screen.width / 14, Screen.width / 14);

        achivements = GameObject.Find("Achivements").GetComponent<GUITexture>();
        achivements.pixelInset = new Rect(0.0f, 0.0f, Screen.width / 14, Screen.width / 14);

        moregames = GameObject.Find("mgames").GetComponent<GUITexture>();
        moregames.pixelInset = new Rect(0.0f, 0.0f, Screen.width / 10, Screen.width / 11);

		google = GameObject.Find("Google").GetComponent<GUITexture>();
        // The width uses a float divisor and the height an int one, so only the height is
        // truncated.
        google.pixelInset = new Rect(0.0f, 0.0f, Screen.width / 5f, Screen.width / 23);

        // The title, character and start object begin moving at 0, 0.5 and 1 s. The buttons follow
        // from 1 s, with the leaderboard and achievements last at 1.8 s.
        iTween.MoveTo(newtitle.gameObject, iTween.Hash("x", _titlePos.x, "y", _titlePos.y, "z", _titlePos.z, "time", 3, "delay", 0));
        iTween.MoveTo(newchar.gameObject, iTween.Hash("x", _soldierPos.x, "y", _soldierPos.y, "z", _soldierPos.z, "time", 1, "delay", 0.5f));
        iTween.MoveTo(newstart.gameObject, iTween.Hash("x", _startpos.x, "y", _startpos.y, "z", _startpos.z, "time", 1, "delay", 1));

        iTween.MoveTo(settingsBtn.gameObject, iTween.Hash("x", _settingsPos.x, "y", _settingsPos.y, "time", 0.5f, "delay", 1, "easetype", "EaseInOutElastic"));
        iTween.MoveTo(rateUsBtn.gameObject, iTween.Hash("x", _ratepos.x, "y", _ratepos.y, "time", 0.8f, "delay", 1, "easetype", "EaseInOutElastic"));
		iTween.MoveTo(lBoard.gameObject, iTween.Hash("x", _lBoardsPos.x, "y", _lBoardsPos.y, "time", 1f, "delay", 1.8f, "easetype", "EaseInOutElastic"));
		iTween.MoveTo(achivements.gameObject, iTween.Hash("x", _achivementsPos.x, "y", _achivementsPos.y, "time", 1.2f, "delay", 1.8f, "easetype", "EaseInOutElastic"));
		iTween.MoveTo(google.gameObject, iTween.Hash("x", _googlePos.x, "y", _googlePos.y, "time", 0.5f, "delay", 1.5f, "easetype", "easeOutBack"));
		// The Google button moves and fades in together over the same 0.5 s, starting at 1.5 s.
		iTween.FadeTo(google.gameObject, iTween.Hash("alpha", 1, "time", 0.5f, "delay", 1.5f, "easetype", "easeInOutCirc"));
		
		iTween.MoveTo(storebtn.gameObject, iTween.Hash("x", _storebtnPos.x, "y", _storebtnPos.y, "time", 0.8f, "delay", 1, "easetype", "EaseInOutElastic"));
        iTween.MoveTo(moregames.gameObject, iTween.Hash("x", _mGamesPos.x, "y", _mGamesPos.y, "time", 0.8f, "delay", 1, "easetype", "EaseInOutElastic"));
		
		checklogin();
		// Runs the ad manager's Menu-page actions right after the tweens are started; the tweens
		// then play out over the following seconds.
		AdManager.instance.RunActions (AdManager.PageType.Menu,1,0);
	}

	void OnDisable()
	{
	}

	void checklogin()
	{
	}

	void authenticationSucceededEvent(string param)
	{
		Debug.Log("authenticationSucceededEvent: " + param);
		// Swaps the Google button image to the public GsignedIn texture.
		google.GetComponent<GUITexture>().texture = GsignedIn;
		checklogin();
	}
	
	public void showChartBoost()
	{
	}
    
    public static void UpdateCoinsText(int amount)
    {
        // GetInt yields 0 when the key is absent, so the first call stores amount itself; for
        // example, 50 stored plus 20 saves 70. Negative amounts subtract, with no lower bound.
        PlayerPrefs.SetInt(gameEnum.Score, PlayerPrefs.GetInt(gameEnum.Score) + amount);
    }

	// Update is called once per frame
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			// Casts a ray from the main camera through the click point. Only colliders within 100
			// units count, and a hit on the object named newStart loads the controls page.
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(ray, out hit, 100.0f))
			{
                if(hit.transform.name == "newStart")
                {
                    Application.LoadLevel("controlspage");
                }
			}

			// Runs even after a newStart hit, so the same click is also tested against the
			// GUITexture buttons.
			MovementControl(Input.mousePosition);
		}

        y = settingsBtn.gameObject.transform.position.y;

		checklogin();
	}

	void MovementControl(Vector2 position)
	{
		// Each button test is a separate if. GetScreenRect and Input.mousePosition share the
		// bottom-left pixel origin, so the click position needs no conversion.
		if(settingsBtn.GetScreenRect().Contains(position))
		{
			Application.LoadLevel("settingsnew");
		}

        if (storebtn.GetScreenRect().Contains(position))
        {
            Application.LoadLevel("Store");
        }

		if(google.GetScreenRect().Contains(position))
		{
		}

        // rateUsclicked opens the store page at most once per load of this menu, because the flag
        // is an instance field and starts false again when the scene reloads.
        if (rateUsBtn.GetScreenRect().Contains(position)  && rateUsclicked == false)
        {
            Application.OpenURL("market://details?id=com.example.bombtransport3d");
            rateUsclicked = true;
        }

        if (lBoard.GetScreenRect().Contains(position))
        {
        }

        if (achivements.GetScreenRect().Contains(position))
        {
        }

        if (moregames.GetScreenRect().Contains(position) && mgamesclicked == false)
        {
			AdManager.instance.ShowMoreGames ();
        }
	}

	void OnGUI()
	{
		// OnGUI can run several times per frame, so the style is reset on every call. The font
		// size is one 25th of screen height, 28 px at 720.
		textStyle.fontSize = Screen.height/25;
		textStyle.normal.textColor = Color.white;
		textStyle.font = scoreFont;

		// A new showBtn coroutine starts on each OnGUI call, and the first one to finish sets
		// nowShowBtn 1.5 s after the first call.
		StartCoroutine(showBtn());

		if (nowShowBtn == true)
		{
		}

		if(dispscore)
		{
			// Drawn at fixed fractions of the screen size in a 200 by 100 box. The stored Score is
			// read from PlayerPrefs on every draw.
			GUI.Label(new Rect(Screen.width/2.25f, Screen.height/1.98f, 200f, 100), "" + PlayerPrefs.GetInt(gameEnum.Score).ToString(), textStyle);
		}
	}

	IEnumerator showBtn()
	{
		yield return new WaitForSeconds(1.5f);
		nowShowBtn = true;
	}

	/// <summary>
	/// Public hooks for UI events; each one only calls the matching AdManager method.
	/// </summary>
	public void AchievementBtnClicked()
	{
		AdManager.instance.ShowAchievements ();
	}
	
	public void LBClicked()
	{
		AdManager.instance.ShowLeaderBoards ();
	}
	
	public void RateBtnClicked()
	{
		AdManager.instance.ShowRatePopUp ();
	}
}
