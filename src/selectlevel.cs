/*
 * Runs the level-select screen. Start sizes the home button and title to the screen, slides them
 * in from off-screen with iTween, and hides the lock icons of levels already unlocked. Update
 * sends each left click to MovementControl. That method either opens the controls page or raycasts
 * into the scene and loads a level only when the saved LevelsUnlocked count reaches its number.
 * OnGUI draws next and previous arrows that slide the Bikes object along x in steps of increase.
 */
using UnityEngine;

public class selectlevel : MonoBehaviour
{
	private float zval;							//button scaling x by y
	private float xval;							//button scaling x by y
	private float xdashval;						//button scaling x * minscreen / pageres
	private float ydashval;						//button scaling min / xdashval
	private float buttonwidth;					//button pixel width
	private float buttonheight;					//button pixel height
	private float pageres;						//page resolution width
	private float minscreen;						//device screen width
	public static selectlevel _instance;
	public GameObject Bikes;
	int increase = 30;
	int clickCount = 0;
	private RaycastHit hit = new RaycastHit ();
	private Ray ray = new Ray ();
	int totalBikes=5;
	public static string kklevelname;
	float[] num=new float[5];
	GUITexture home;
	GUITexture title;
	public string selectedCar;
	private Vector3 _inithomepos=new Vector3 (-2.0f, 0.05f, 1.0f);			//option button initial position
	private Vector3 _homepos=new Vector3 (0.04f, 0.05f, 1.0f);				//option button final position	
	private Vector3 _inittitlepos=new Vector3 (-1.5f, 0.75f, 0.0f);			//option button initial position
	private Vector3 _titlepos=new Vector3 (0.28f, 0.8f, 0.0f);				//option button final position
	public Color selectedOverColor;                                         // Color of the selected car
	public GUIStyle prev,next;
	public GameObject UnlockAllLEvelsBtn;
	GameObject l2,l3,l4,l5,l6,l7,l8,l9,l10;
	int[] numbers=new int[]{1000,2000,3000,4000,5000,6000,7000,8000,9000,10000,12000,15000,20000};
	
	private void Awake(){
		// The static reference is set in Awake, so other scripts can reach it from their Start; if
		// two instances exist, the last one to wake wins.
		_instance = this;
	}
	
	void xfun(float buttonwidth,float buttonheight)
	{
		xval=buttonwidth/buttonheight;
	}
	
	void xdashfun(float buttonwidth,float pageres,float minscreen)
	{
		xdashval=buttonwidth*minscreen/pageres;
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
	/// The order matters: ydashfun reads the xdashval just computed, and zfun reads xval and
	/// ydashval. Example with a 200x100 inset, pageres 1280 and minscreen 480: xval 2, xdashval 75,
	/// ydashval 6.4, zval 12.8.
	/// </summary>
	void buttoncalculations(float buttonwidth,float buttonheight,float pageres,float minscreen)
	{
		xfun(buttonwidth,buttonheight);
		xdashfun(buttonwidth,pageres,minscreen);
		ydashfun(minscreen,xdashval);
		zfun();
	}
	
	void Start ()
	{
		home=GameObject.Find("home").GetComponent<GUITexture>();
		home.transform.position = _inithomepos;
		buttoncalculations(home.gameObject.GetComponent<GUITexture>().pixelInset.width,home.gameObject.GetComponent<GUITexture>().pixelInset.height,1280,480);
		// Width works out to Screen.width * buttonwidth / pageres, since minscreen cancels, and
		// height is that width divided by xval, so the aspect ratio holds. On a 1280-wide screen
		// the 200x100 example stays 200x100; at 640 wide it becomes 100x50.
		home.pixelInset = new Rect(0,0,Screen.width/ydashval,Screen.width/zval);
		// Waits one second, then eases the button from its off-screen start to _homepos over half
		// a second.
		iTween.MoveTo(home.gameObject,iTween.Hash("z", _homepos.z,"x", _homepos.x,"y", _homepos.y, "time", 0.5, "delay",1,"easetype", "easeOutQuint"));
			
		title=GameObject.Find("title").GetComponent<GUITexture>();
		title.transform.position = _inittitlepos;
		buttoncalculations(title.gameObject.GetComponent<GUITexture>().pixelInset.width,title.gameObject.GetComponent<GUITexture>().pixelInset.height,1280,480);
		title.pixelInset = new Rect(0,0,Screen.width/ydashval,Screen.width/zval);
		iTween.MoveTo(title.gameObject,iTween.Hash("z", _titlepos.z,"x", _titlepos.x,"y", _titlepos.y, "time", 0.5, "delay",1,"easetype", "easeOutQuint"));
		
		// The locks are found on this first call, while all are active: GameObject.Find skips
		// inactive objects, so later calls keep these references.
		checklocks();

		AdManager.instance.RunActions (AdManager.PageType.LvlSelection, 1, 0);
	}

	void Update(){
		// This script is attached with the GameObjects which are level and returns which level is clicked
		if (Input.GetMouseButtonDown (0)) 
		{
			MovementControl (Input.mousePosition);
		}
	
	}
	
	void loadGame(string levelName)
	{
		// kklevelname is static, so the chosen level outlives the scene change. Loading.levelName
		// is set before the Loading scene is loaded.
		kklevelname = levelName;
		Loading.levelName = "TruckSelection";
		Application.LoadLevel ("Loading");		
	}

	void MovementControl(Vector2 position)
	{
		// This function raycasts where we clicked on screen with the levels it collides with
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		// There is no return here, so the raycast below still runs on the same click.
		if(home.GetScreenRect().Contains(position)){
			Application.LoadLevel("controlspage");
		}
		if (Physics.Raycast (ray, out hit))
		{
			// Level 1 has no unlock check. PlayerPrefs.GetInt returns 0 for a missing key, so on a
			// fresh save only level 1 loads. With a count of 3, levels 1 to 3 load and a click on
			// level 4 does nothing.
			if(hit.transform.name=="level1")
			{
				loadGame("level1");
			}
			if(hit.transform.name=="level2" && PlayerPrefs.GetInt(gameEnum.LevelsUnlocked)>=2)
			{
				loadGame("level2");
			}
			if(hit.transform.name=="level3" && PlayerPrefs.GetInt(gameEnum.LevelsUnlocked)>=3)
			{
				loadGame("level3");
			}
			if(hit.transform.name=="level4" && PlayerPrefs.GetInt(gameEnum.LevelsUnlocked)>=4)
			{
				loadGame("level4");
			}
			if(hit.transform.name=="level5" && PlayerPrefs.GetInt(gameEnum.LevelsUnlocked)>=5)
			{
				loadGame("level5");
			}
			if(hit.transform.name=="level6" && PlayerPrefs.GetInt(gameEnum.LevelsUnlocked)>=6)
			{
				loadGame("level6");
			}
			if(hit.transform.name=="level7" && PlayerPrefs.GetInt(gameEnum.LevelsUnlocked)>=7)
			{
				loadGame("level7");
			}
			if(hit.transform.name=="level8" && PlayerPrefs.GetInt(gameEnum.LevelsUnlocked)>=8)
			{
				loadGame("level8");
			}
			if(hit.transform.name=="level9" && PlayerPrefs.GetInt(gameEnum.LevelsUnlocked)>=9)
			{
				loadGame("level9");
			}
			if(hit.transform.name=="level10" && PlayerPrefs.GetInt(gameEnum.LevelsUnlocked)>=10)
			{
				loadGame("level10");
			}

		}
	}
	
	public void UnlockAllLevels(){
		// This function unlocks all the raeces (Use carefully)
		PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, 10);
	}
	
	public void checklocks()
	{
		// This function checks the available races and displays locks on the races that were not yet unlocked
		if(!l2) l2=GameObject.Find("lock2");
		if(!l3) l3=GameObject.Find("lock3");
		if(!l4) l4=GameObject.Find("lock4");
		if(!l5) l5=GameObject.Find("lock5");
		if(!l6) l6=GameObject.Find("lock6");
		if(!l7) l7=GameObject.Find("lock7");
		if(!l8) l8=GameObject.Find("lock8");
		if(!l9) l9=GameObject.Find("lock9");
		if(!l10) l10=GameObject.Find("lock10");
		// Locks are only ever hidden here, never shown again. A lock found as null would throw
		// when it is hidden.
		if(PlayerPrefs.GetInt(gameEnum.LevelsUnlocked)>=2)
			l2.gameObject.SetActive(false);
		if(PlayerPrefs.GetInt(gameEnum.LevelsUnlocked)>=3)
			l3.gameObject.SetActive(false);
		if(PlayerPrefs.GetInt(gameEnum.LevelsUnlocked)>=4)
			l4.gameObject.SetActive(false);
		if(PlayerPrefs.GetInt(gameEnum.LevelsUnlocked)>=5)
			l5.gameObject.SetActive(false);
		if(PlayerPrefs.GetInt(gameEnum.LevelsUnlocked)>=6)
			l6.gameObject.SetActive(false);
		if(PlayerPrefs.GetInt(gameEnum.LevelsUnlocked)>=7)
			l7.gameObject.SetActive(false);
		if(PlayerPrefs.GetInt(gameEnum.LevelsUnlocked)>=8)
			l8.gameObject.SetActive(false);
		if(PlayerPrefs.GetInt(gameEnum.LevelsUnlocked)>=9)
			l9.gameObject.SetActive(false);
		if(PlayerPrefs.GetInt(gameEnum.LevelsUnlocked)>=10)
			l10.gameObject.SetActive(false);
	}

	void OnGUI()
	{
		// This method rotates the bikes on selecting arrows
		if (clickCount < totalBikes - 1) {
			if (GUI.Button (new Rect (Screen.width / 1.15f, Screen.height / 1.85f, Screen.width / 15, Screen.width / 15), string.Empty, next)) {
				clickCount++;
				// If Bikes is at x 0 when the arrow is pressed, the count is reset to 1, so the
				// first step always targets x -30.
				if (Bikes.transform.position.x == 0) {
					clickCount = 1;
				}

				// At exactly x -300 the press still raises clickCount, but no tween starts.
				if (Bikes.transform.position.x != -300) {
					// The target is absolute: count 1 gives x -30 and count 4 gives x -120.
					iTween.MoveTo (Bikes, iTween.Hash ("x", clickCount * -increase, "time", 0.5f));
				} else {
				}
			}
		}
		if (clickCount > 0) {
			if (GUI.Button (new Rect (Screen.width / 9.2f, Screen.height / 1.85f, Screen.width / 15, Screen.width / 15), "\t", prev)) {
				// The previous arrow does nothing while Bikes sits at x 0.
				if (Bikes.transform.position.x != 0) {
					clickCount--;
					if (clickCount < 1) {						
						// When the count reaches 0, the tween targets x 0 exactly, so the
						// next-arrow reset check at 201 can match.
						iTween.MoveTo (Bikes, iTween.Hash ("x", clickCount * increase, "time", 0.5));
					} else {
						// This step is relative to the current x. If a tween is still running,
						// that x is mid-way, and the target is offset from the grid of multiples
						// of 30.
						iTween.MoveTo (Bikes, iTween.Hash ("x", Bikes.transform.position.x + increase, "time", 0.5f));
					}
				} else {
				}
			}
		}
	}

	public void UnlockAllLevelsBtnClicked()
	{
		AdManager.instance.BuyItem (1);		
	}
}
