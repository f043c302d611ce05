/*
 * Runs as a persistent singleton that starts the ad, Facebook and rate-prompt services, fills in
 * missing saved-progress defaults, then loads the menu scene. Awake stores the instance in mee so
 * that static entry points such as postOnFacebook can reach instance methods. The link openers
 * each act once and then stay blocked until resetAll clears their flags. Update watches the back
 * key and re-requests an AdMob interstitial ten seconds after one is dismissed. Screens call
 * runActions with a page name, which runs that page's action list from LoadXML in order: ads, a
 * rate prompt or a promo prefab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

public class gameConfigs : MonoBehaviour
{
	
	
	/// <summary>
	/// Both flags are refreshed from the live session on every facebookfunctionforpost call and
	/// decide which login step comes next.
	/// </summary>
	public static bool isLoggedinOnFacebook = false;
	

	public static bool haspublishpermissions = false;
	
	
	/// <summary>
	/// Set in Awake; postOnFacebook and reauthorizationSucceededEvent dereference it, so they
	/// depend on Awake having run first.
	/// </summary>
	public static gameConfigs mee;

	
	/// <summary>
	/// Each opener below acts only while its flag is false and then sets it, so repeated taps do
	/// nothing. resetAll clears the private flags and rateClcikedOnce, but not promoteClickOnce.
	/// </summary>
	public static bool rateClcikedOnce = false;
	
	
	public static bool promoteClickOnce = false;
	
	
	private static bool mgClcikedOnce = false;
	
	
	private static bool FbClcikedOnce = false;
	
	
	private static bool buyProClcikedOnce = false;
	
	
	private static bool gamePromoClcikedOnce = false;
	
	
	private static bool gamePromoClcikedOnce2 = false;
	
	private string actionn = string.Empty;
	
	/// <summary>
	/// Counts every ad shown by showAbMobAd on either network; once it is above
	/// LoadXML.AdmobMaxReq, Chartboost is used instead of AdMob.
	/// </summary>
	public static int adMobsCount = 0;
	
	/// <summary>
	/// Starts at -60 so the first check compares Time.time with AdmobTimer minus 60. With a timer
	/// of 30 the threshold is -30, so the first ad passes at once.
	/// </summary>
	public static float adshowenAt = -60;
	
	
	private static bool tempImgPostCheck;
	
	public static bool sharedSuccess = false;

	public static string APP_ID = "com.timuzsolutions.bombtransport3d";
	
	// AD mANAGEMENT
	public static float delaytoAdMobReq = 0f;

	public static bool rated = false;
	
	/// <summary>
	/// Set on Escape and cleared by either rate-dialog button; OnRemindMeClicked quits the app only
	/// while it is true.
	/// </summary>
	public static bool backClicked = false;
	
	/// <summary>
	/// Stops Update from requesting every frame. Dismissal clears it, so each dismissal leads to
	/// exactly one new request.
	/// </summary>
	public static bool AdMobReqDone = false;

	void Awake ()
	{
    	// Keeps this object alive through the Menu load at the end of Start, so its event handlers
    	// and its Update loop survive scene changes.
    	DontDestroyOnLoad(gameObject);
		print("AWAke function called in gameconfigs");
		mee = this;
	}

	
	void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		FacebookAndroid.init(true);		
		
		// Add ADMOB INITIALIZATION
		AdMobAndroid.init(LoadXML.ADMOB_ID);
		AdMobAndroid.requestInterstital(LoadXML.ADMOB_ID);
		AdMobAndroidManager.failedToReceiveAdEvent += failedToReceiveAdEvent;
		AdMobAndroidManager.interstitialDismissingScreenEvent += interstitialDismissingScreenEvent;
	
	    // Add Chartboost INITIALIZATION
        ChartboostAndroid.init(LoadXML.CHARTBOOST_ID, LoadXML.CHARTBOOST_ID2, true);
		// Caches an interstitial under the same location name that showAbMobAd and loadActions
		// later show.
		ChartboostAndroid.cacheInterstitial("splash-screen");
        ChartboostAndroidManager.didCacheInterstitialEvent += didCacheInterstitialEvent;
        ChartboostAndroidManager.didFinishInterstitialEvent += didFinishInterstitialEvent;
		
		RateMeListener.OnRateClickedEvent += OnRateClicked;
		RateMeListener.OnRemindMeClickedEvent += OnRemindMeClicked;
		RateMe.setRemindMeDelay(new TimeSpan(0, 0, 0, 1));
		print("Not new...game configs startteddd");
		// Each default is written only when its key is absent, so saved progress survives
		// restarts. Flags are stored as strings and read back by comparing them with "true".
		if (!PlayerPrefs.HasKey(gameEnum.NoAds))
		{
			PlayerPrefs.SetString(gameEnum.NoAds, "false");
		}
		
		 
		if (!PlayerPrefs.HasKey(gameEnum.LevelsUnlocked))
		{
			PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, 1);
		} 
		if (!PlayerPrefs.HasKey(gameEnum.Score))
		{
			PlayerPrefs.SetInt(gameEnum.Score, 0);
		}
		if (!PlayerPrefs.HasKey(gameEnum.Truck2UnLocked))
		{
			PlayerPrefs.SetString(gameEnum.Truck2UnLocked, "false");
		}
		if (!PlayerPrefs.HasKey(gameEnum.Truck3UnLocked))
		{
			PlayerPrefs.SetString(gameEnum.Truck3UnLocked, "false");
		}
		if (!PlayerPrefs.HasKey(gameEnum.Truck4UnLocked))
		{
			PlayerPrefs.SetString(gameEnum.Truck4UnLocked, "false");
		}
		if (!PlayerPrefs.HasKey(gameEnum.Truck5UnLocked))
		{
			PlayerPrefs.SetString(gameEnum.Truck5UnLocked, "false");
		}
		if (!PlayerPrefs.HasKey("newgamename"))
		{
			PlayerPrefs.SetString("newgamename", "somegame");
		}
		
		if (!PlayerPrefs.HasKey(gameEnum.gplusclicked))
		{
			PlayerPrefs.SetString(gameEnum.gplusclicked, "false");
		}
		if (!PlayerPrefs.HasKey("facebookshared"))
		{
			PlayerPrefs.SetString("facebookshared", "false");
		}		
			
		// Runs last, after every service and default has been set up.
		Application.LoadLevel("Menu");
	}
	
	/// <summary>
	/// Restores progress keys to their first-run values; newgamename, gplusclicked and
	/// facebookshared are left unchanged.
	/// </summary>
	void ResetAllPLayerPrefs()
	{
		
		PlayerPrefs.SetString(gameEnum.Truck2UnLocked, "false");
		PlayerPrefs.SetString(gameEnum.Truck3UnLocked, "false");
		PlayerPrefs.SetString(gameEnum.Truck4UnLocked, "false");
		PlayerPrefs.SetString(gameEnum.Truck5UnLocked, "false");
		PlayerPrefs.SetString(gameEnum.NoAds, "false");
		PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, 1);
		PlayerPrefs.SetInt(gameEnum.Score, 0);
	
	}
	void UnlockAllPlayerPrefs()
	{
		PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, 10);
		PlayerPrefs.SetString(gameEnum.Truck2UnLocked, "true");
		PlayerPrefs.SetString(gameEnum.Truck3UnLocked, "true");
		PlayerPrefs.SetString(gameEnum.Truck4UnLocked, "true");
		PlayerPrefs.SetString(gameEnum.Truck5UnLocked, "true");
		PlayerPrefs.SetInt(gameEnum.Score, 100);
	}
    void didCacheInterstitialEvent(string location)
    {
        Debug.Log("didCacheInterstitialEvent: " + location);
    }
    void didFinishInterstitialEvent(string param)
    {
        Debug.Log("didFinishInterstitialEvent: " + param);
    }

	/// <summary>
	/// Lets the one-shot openers work again; OnDisable calls it.
	/// </summary>
	public static void resetAll()
	{
		rateClcikedOnce = false;
		mgClcikedOnce = false;
		FbClcikedOnce = false;
		buyProClcikedOnce = false;
		gamePromoClcikedOnce = false;
		gamePromoClcikedOnce2 = false;
	}

	/// <summary>
	/// Only the first call goes through, until resetAll clears FbClcikedOnce. Posting continues in
	/// facebookfunctionforpost, which runs again after each login step succeeds.
	/// </summary>
	public static void postOnFacebook(bool requirescreenshot)
	{
		if (!FbClcikedOnce)
		{
			tempImgPostCheck = requirescreenshot;
			FbClcikedOnce = true;
			mee.facebookfunctionforpost();
		}
		
	}

	/// <summary>
	/// Each call moves one step forward: no session leads to a read login, no publish permission
	/// leads to reauthorization, and otherwise the message is posted. The success events call back
	/// into this method, so login, permission and post happen in that order.
	/// </summary>
	private void facebookfunctionforpost()
	{
		isLoggedinOnFacebook = FacebookAndroid.isSessionValid();
		haspublishpermissions = FacebookAndroid.getSessionPermissions().Contains("publish_actions");
		if (!isLoggedinOnFacebook)
		{
			FacebookAndroid.loginWithReadPermissions(new string[]	{"email"});
			FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
			Debug.Log("FB is loogedOnFB open Session");
			
		}
		else
		{
			if (!haspublishpermissions)
			{
				FacebookAndroid.reauthorizeWithPublishPermissions(new string[]
				{
					"publish_actions"
				}, FacebookSessionDefaultAudience.Everyone);
				FacebookManager.reauthorizationSucceededEvent += reauthorizationSucceededEvent;
				
			}					
			else
			{
				Dictionary<string, object> postData = new Dictionary<string, object>
				{
					{
						"link",
						"https://play.google.com/store/apps/details?id=com.timuzsolutions.stuntmania3d"
					},
					{
						"name",
						"Stunt Mania3D"
					},
					{
						"picture",
						"http://bribevia.example/mg/stuntmania3d/main.png"
					},
					{
						"caption",
						"Awesome stunts game"
					},
					{
						"description",
						"Play the best stunts game on android, perfom all sorts of crazy stunts now!"
					}
				};
				
				// Posts the link directly and reports through completionHandler. The share-dialog
				// handlers subscribed below remove themselves when they fire.
				Facebook.instance.postMessageWithLinkAndLinkToImage("Play the best Transport games ",
					"https://play.google.com/store/apps/details?id=com.timuzsolutions.bombtransport3d",
					"Bomb Transport 3D",
					"http://bribevia.example/mg/bombtransport3d/main.png",
					"Transport Bombs Safely in Bomb Transport 3D! - Play Now!",
					completionHandler);
				
				FacebookManager.shareDialogSucceededEvent += shareDialogSucceededEvent;
				FacebookManager.shareDialogFailedEvent += shareDialogFailedEvent;
				
			}
			Debug.Log("postMessage on FB");
		}
	}

	/// <summary>
	/// Waiting for end of frame lets ReadPixels capture the fully rendered screen, which is then
	/// JPG-encoded at quality 75 before posting.
	/// </summary>
	IEnumerator postImageNew()
	{
		yield return new WaitForEndOfFrame();

		Texture2D image = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		image.ReadPixels(new Rect(0.0f, 0.0f, Screen.width, Screen.height), 0, 0, false);
		image.Apply();
		
		
	   
	    		
		JPGEncoder encoder = new JPGEncoder(image,75);
		byte[] bytes = encoder.GetBytes();
		
		Debug.Log("unity preparing image2" + bytes);

		string msgg = "Test posting an image from Alex,Adsetup For Unity https://play.google.com/store/apps/details?id=com.timuzsolutions.bombtransport3d";
		Facebook.instance.postImage(bytes, msgg, completionHandler);
		FacebookManager.shareDialogSucceededEvent += shareDialogSucceededEvent;
		FacebookManager.shareDialogFailedEvent += shareDialogFailedEvent;
		
	}
	

	public static void sessionOpenedEvent()
	{
		// Unsubscribes first so that each login attempt triggers this step only once.
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
		FacebookAndroid.reauthorizeWithPublishPermissions(new string[]	{"publish_actions"}, FacebookSessionDefaultAudience.Everyone);
		FacebookManager.reauthorizationSucceededEvent += reauthorizationSucceededEvent;
	}

	public static void reauthorizationSucceededEvent()
	{
		// Calls facebookfunctionforpost again, which now finds publish_actions and posts.
		FacebookManager.reauthorizationSucceededEvent-= reauthorizationSucceededEvent;
		mee.facebookfunctionforpost();
		
	}

	public static void shareDialogSucceededEvent( Dictionary<string,object> dict )
	{
		MonoBehaviour.print("unitygoogle successevent before");
		FacebookManager.shareDialogSucceededEvent -= shareDialogSucceededEvent;
		Debug.Log( "shareDialogSucceededEvent" );
		Utils.logObject( dict );
		sharedSuccess = true;
		MonoBehaviour.print("unitygoogle successevent after");
		// Marks the share in both keys, including gplusclicked.
		PlayerPrefs.SetString("facebookshared","true");
		PlayerPrefs.SetString("gplusclicked","true");
	}

	public static void shareDialogFailedEvent( P31Error error )
	{
		FacebookManager.shareDialogFailedEvent -= shareDialogFailedEvent;
		Debug.Log( "shareDialogFailedEvent" );
	}

	public static void completionHandler( string error, object result )
	{
		// A null error means success; in that case the result object is logged instead.
		if( error != null )
		{
			Debug.LogError( error );
		}
		else
		{
			Utils.logObject( result );
		}
	}

	public static void moreGames()
	{
		if (!mgClcikedOnce)
		{
			WebViewTest.mee.myStart();
		}
	
	}

	public static void rateUs()
	{
		if (!rateClcikedOnce)
		{
			Application.OpenURL("market://details?id=com.timuzsolutions.bombtransport3d");
			rateClcikedOnce = true;
		}
	}

	public static void promoUs()
	{
		if (!promoteClickOnce)
		{
			Application.OpenURL(LoadXML.imgLinkTo);
			promoteClickOnce = true;
		}	
	}

	public static void buyPro()
	{
		if (!buyProClcikedOnce)
		{
			Application.OpenURL("market://details?id=com.timuzsolutions.bombtransport3d");
			buyProClcikedOnce = true;
		}
	}

	
	private void failedToReceiveAdEvent( string error )
	{
		
	}

	private void interstitialDismissingScreenEvent()
	{
		// Restamps the delay and clears the request flag, so Update sends one new AdMob request
		// about 10 seconds later.
		delaytoAdMobReq = Time.time;
		AdMobReqDone = false;
		Debug.Log("interstitialDismissingScreenEvent");
	}


	private void showAbMobAd()
	{
		// Needs the interval since the last AdMob ad to have passed and NoAds not to be "true".
		// With AdmobMaxReq 3, counts 0 to 3 show AdMob and count 4 onward shows Chartboost. Only
		// the AdMob branch restamps adshowenAt.
		if (Time.time>(adshowenAt + LoadXML.AdmobTimer) && (PlayerPrefs.GetString(gameEnum.NoAds) != "true"))
		{
			if (adMobsCount > LoadXML.AdmobMaxReq)
			{
				ChartboostAndroid.showInterstitial("splash-screen");
			}
			else
			{
				adshowenAt = Time.time;
				AdMobAndroid.displayInterstital();
			}
			adMobsCount++;
			print("adMobsCount" + adMobsCount);
		}
		
	}

	private void forRateCheck()
	{
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log("unity Clicked...onEscp");
			backClicked = true;
			// Escape closes the more-games view if it is showing. Either way backClicked stays set
			// for the rate dialog.
			if (WebViewTest.ismoreGamesShowing)
			{
				Debug.Log("unity Hidinggg clicked hidWebView");
				WebViewTest.mee.hidWebView();	
			}
			else
			{
				Debug.Log("unity EEEEEEEEEEEEEscape clicked");
				WebViewTest.mee.myStart2();					
			}
		}
	}

	public void OnRateClicked()
	{
		backClicked = false;
		Debug.Log("RateMePluginExample - Rate button clicked");
	
	}

	public void OnRemindMeClicked()
	{
		Debug.Log("Rate RemindMe button clicked backClicked" + backClicked);
		// The remind-me button acts as a quit confirmation only when the dialog followed a back
		// press.
		if(backClicked)
		{
			Application.Quit();
		}
		backClicked = false;
	}

	void OnDisable()
	{
		resetAll();
	}
	void Update()
	{
		forRateCheck();
		// delaytoAdMobReq starts at 0, so the first request here happens once 10 seconds of play
		// time have passed, in addition to the request made in Start.
		if (Time.time > (delaytoAdMobReq + 10f) && (!AdMobReqDone))
		{
			AdMobAndroid.requestInterstital(LoadXML.ADMOB_ID);
			AdMobReqDone = true;
		}
		
	}

	/// <summary>
	/// A page name that matches none of the four pages does nothing. The parameter hides the
	/// actionn field, which loadActions overwrites.
	/// </summary>
	public void runActions(string actionn)
	{
	
		if (actionn == LoadXML.MENU_page)
		{
			loadActions(LoadXML.MENUfs);
		}
		else if (actionn == LoadXML.INGAME_page)
		{
			loadActions(LoadXML.INGAMEfs);
		}
		else if (actionn == LoadXML.LEVELCOMPLETE_page)
		{
			loadActions(LoadXML.LEVELCOMPLETEfs);
		}
		else if (actionn == LoadXML.LEVELFAIL_page)
		{
			loadActions(LoadXML.LEVELFAILfs);
		}
		
	}

	private void loadActions(List<string> allActions)
	{
		// Uses the field k as the loop index, resetting it on each call. Actions run in list
		// order, and a repeated entry runs again each time.
		k = 0;
		while (k < allActions.Count)
		{
			actionn= allActions[k];
			Debug.Log("unity Run Action****************" + actionn);
			if (actionn == LoadXML.ACTION_Admob)
			{
				showAbMobAd();
			}
			else if (actionn == LoadXML.ACTION_Chart)
			{
				// Chartboost is shown only after menu.showedtimes exceeds 2 and when NoAds is not
				// "true".
				if (menu.showedtimes > 2 && (PlayerPrefs.GetString (gameEnum.NoAds) != "true"))
				{
					
				ChartboostAndroid.showInterstitial("splash-screen");
					
				}
			}
			else if (actionn == LoadXML.ACTION_Rate)
			{
				RateMe.askToRate(APP_ID, "Congratulationsss..", "Please Rate Bomb Transport 3D", "Rate", null, "Cancle");
			}
			else if (actionn == LoadXML.ACTION_Promo)
			{
				print("can load Promo Img");
				// Instantiates the PromoSet prefab from Resources each time the action runs.
				Instantiate(Resources.Load("PromoSet"));
			}
			k++;
		}
	}

	

	private int k = 0;
}
