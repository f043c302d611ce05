/*
 * Runs a selection screen for trucks. Start places the home and title GUITextures at x = -1,
 * resizes them against a 1280x480 reference and tweens them into view. Update raycasts mouse
 * clicks onto objects named "nxt" and "prev" to step the static clickCount, then checks the home
 * and more-games rects. ShowBuybtns reads clickCount and PlayerPrefs unlock flags to show one lock
 * image, the buy button and a price. The sizing helpers pass results through the shared fields
 * xval, xdashval, ydashval and zval, so buttoncalculations must run before those fields are read.
 */
using UnityEngine;
using UnityEngine.UI;
public class SelectCar : MonoBehaviour
{
	private GUITexture homebtn;
	private GUITexture mGames;
	private GUITexture title;
	private GameObject basecircle;
	float zval;
	float xval;
	float xdashval;
	float ydashval;
	
	float buttonwidth;
	float buttonheight;
	
	float pageres;
	float minscreen;
	
	private Vector3 _inittitlepos= new Vector3 (-1f,0.7f,0);
	private Vector3 _titlepos= new Vector3 (0f,0.8f,0);
	private Vector3 _inithomepos= new Vector3 (-1f,0.07f,1f);
	private Vector3 _homepos= new Vector3 (0.05f,0.07f,1f);
	public GameObject Bikes;
	int increase=73;
	private RaycastHit hit = new RaycastHit ();
	private Ray ray = new Ray ();
	
	
	
	int totalBikes= 5;
	
	
	float increment;
	float[] num= new float[] {0,0,0,0};
	
	int[] numbers = new int[] {    1000,    2000,   3000,4000 ,5000, 6000, 7000, 8000 ,9000, 10000,12000,15000 ,20000 };
	/// <summary>
	/// Static, so the value is shared by every instance and Start does not reset it.
	/// </summary>
	public static int clickCount=0;
	public string selectedCar;
	
	public Color selectedOverColor;
	public GUIStyle prev;
	public GUIStyle next;
	
	/// <summary>
	/// Width-to-height ratio of the button, used later by zfun.
	/// </summary>
	void  xfun(float buttonwidth,float buttonheight )
	{
		xval = buttonwidth / buttonheight; 
	}
	void xdashfun(float buttonwidth,float pageres,float minscreen)
	{
		// Scales the button width from the pageres reference down to the minscreen reference.
		xdashval = (buttonwidth * minscreen) / pageres;
	}
	void ydashfun(float minscreen ,float xdashval)
	{
		ydashval = minscreen / xdashval;
	}
	
	void zfun()
	{
		zval = xval * ydashval;
	}
	
	/// <summary>
	/// The order matters: ydashfun reads xdashval and zfun reads xval and ydashval. Example: a
	/// 128x64 inset with 1280/480 gives xval 2, xdashval 48, ydashval 10 and zval 20.
	/// </summary>
	void buttoncalculations(float buttonwidth,float buttonheight,float pageres ,float minscreen)
	{
		xfun(buttonwidth , buttonheight);
		xdashfun(buttonwidth, pageres, minscreen);
		ydashfun(minscreen, xdashval);
		zfun();
	}
	
	
	
	
	// Use this for initialization
	void Start ()
	{
		homebtn =GameObject.Find("home").GetComponent<GUITexture>();
		homebtn.transform.position = _inithomepos;
		
		buttoncalculations(homebtn.gameObject.GetComponent<GUITexture>().pixelInset.width, 
		                   homebtn.gameObject.GetComponent<GUITexture>().pixelInset.height, 
		                   1280f, 
		                   480f);
		// Width is Screen.width*width/1280 and height is Screen.width*height/1280, so the aspect
		// is kept. With the 128x64 example on an 800-pixel screen, the inset becomes 80x40.
		homebtn.pixelInset = new Rect(0, 0,Screen.width/ ydashval, Screen.width / zval);
		
		// The button waits 0.5 s, then eases over 0.5 s from its start position to _homepos.
		iTween.MoveTo(homebtn.gameObject, iTween.Hash("z", _homepos.z,"x", _homepos.x,"y",_homepos.y,"time", 0.5,"delay",0.5,"easetype", "easeOutQuint"));
		
		basecircle =GameObject.Find("basecircle");
		
		mGames = GameObject.Find ("mgames").GetComponent<GUITexture> ();
		// A square one ninth of the screen width.
		mGames.pixelInset = new Rect (0, 0, Screen.width / 9, Screen.width / 9);
		
		
		
		title=GameObject.Find("title").GetComponent<GUITexture>();
		title=GameObject.Find("title").GetComponent<GUITexture>();
		title.transform.position = _inittitlepos;
		
		buttoncalculations(title.gameObject.GetComponent<GUITexture>().pixelInset.width, 
		                   title.gameObject.GetComponent<GUITexture>().pixelInset.height, 
		                   1280f, 
		                   480f);
		title.pixelInset = new Rect(0, 0,Screen.width/ ydashval, Screen.width / zval);
		
		iTween.MoveTo(title.gameObject, iTween.Hash("z", _titlepos.z,"x", _titlepos.x,"y",_titlepos.y,"time", 0.5,"delay",0.5,"easetype", "easeOutQuint"));
		
		AdManager.instance.RunActions(AdManager.PageType.Upgrade, 1, 0);
	}
	
	
	
	
	
	// Update is called once per frame
	void Update ()
	{
		
		if (Input.GetMouseButtonDown (0)) {
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			
			// Only colliders within 5 units of the camera count, and the click is matched by
			// object name.
			if (Physics.Raycast (ray, out hit, 5.0f)) {
				
				
				
				// Next is ignored once clickCount reaches 4. If Bikes is still at x == 0, the
				// count is forced to 1, so the first Next from the start position always yields 1.
				if(hit.transform.name=="nxt"&&(clickCount<4)){
					Debug.Log("Next btn clicked");
					clickCount++;
					if(Bikes.transform.position.x==0){
						clickCount=1;
					}
					
				}
				// Prev lowers the count only while Bikes is away from x == 0. No lower bound is
				// checked here.
				if(hit.transform.name=="prev"){
					if(Bikes.transform.position.x != 0){
						
						clickCount--;
					}
					
				}
				
				
				
			}
			
			
			
		}
		
		
		// This runs on the same click as the raycast above, so one click can hit both a 3D button
		// and a GUITexture.
		if (Input.GetMouseButtonDown (0)) {
			
			
			
			MovementControl (Input.mousePosition);
			
		}
		
	}
	
	void MovementControl(Vector2 position)
	{
		
		// GetScreenRect is in screen pixels, the same space as Input.mousePosition.
		if (homebtn.GetScreenRect ().Contains (position)) {
			Application.LoadLevel ("controlspage");
		}
		
		if(mGames.GetScreenRect().Contains(position)){
			AdManager.instance.ShowMoreGames();
		}
	}
	
	
	
	/// <summary>
	/// Each branch covers one clickCount from 1 to 4 whose truck flag is not "true". It shows that
	/// truck's lock, the buy button and TruckPrice[clickCount], and hides the other locks. With
	/// clickCount 0, or with that truck unlocked, nothing is changed.
	/// </summary>
	public void  ShowBuybtns ()
	{
		Debug.Log ("Truck 2 is::"+PlayerPrefs.GetString (gameEnum.Truck2UnLocked));
		if(clickCount==1 &&  PlayerPrefs.GetString (gameEnum.Truck2UnLocked) != "true")
		{
			selectedBikeData._instance.LockImg2.SetActive(true);
			selectedBikeData._instance.BuyBtn.SetActive(true);
			selectedBikeData._instance.TruckPriceText.GetComponent<Text>().text = selectedBikeData._instance.TruckPrice[clickCount] + string.Empty;
			selectedBikeData._instance.LockImg3.SetActive(false);
			selectedBikeData._instance.LockImg4.SetActive(false);
			selectedBikeData._instance.LockImg5.SetActive(false);
			
		}
		else if (clickCount==2 &&  PlayerPrefs.GetString (gameEnum.Truck3UnLocked) != "true")
		{
			selectedBikeData._instance.BuyBtn.SetActive(true);
			selectedBikeData._instance.LockImg3.SetActive(true);
			selectedBikeData._instance.TruckPriceText.GetComponent<Text>().text =  selectedBikeData._instance.TruckPrice[clickCount] + string.Empty;
			
			selectedBikeData._instance.LockImg2.SetActive(false);
			selectedBikeData._instance.LockImg4.SetActive(false);
			selectedBikeData._instance.LockImg5.SetActive(false);
			
		}
		else if (clickCount==3 &&  PlayerPrefs.GetString (gameEnum.Truck4UnLocked) != "true")
		{
			selectedBikeData._instance.BuyBtn.SetActive(true);
			selectedBikeData._instance.LockImg4.SetActive(true);
			selectedBikeData._instance.TruckPriceText.GetComponent<Text>().text =  selectedBikeData._instance.TruckPrice[clickCount] + string.Empty;
			selectedBikeData._instance.LockImg2.SetActive(false);
			selectedBikeData._instance.LockImg3.SetActive(false);
			selectedBikeData._instance.LockImg5.SetActive(false);
			
		}
		else if (clickCount==4 &&  PlayerPrefs.GetString (gameEnum.Truck5UnLocked) != "true")
		{
			selectedBikeData._instance.BuyBtn.SetActive(true);
			selectedBikeData._instance.LockImg5.SetActive(true);
			selectedBikeData._instance.TruckPriceText.GetComponent<Text>().text =  selectedBikeData._instance.TruckPrice[clickCount] + string.Empty;
			selectedBikeData._instance.LockImg2.SetActive(false);
			selectedBikeData._instance.LockImg3.SetActive(false);
			selectedBikeData._instance.LockImg4.SetActive(false);
		}
		
	}
	
	
	
	
}
