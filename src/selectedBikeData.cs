/*
 * Runs a truck selection screen. Start shows the saved coin total, marks trucks 3 to 5 unlocked
 * once LevelsUnlocked passes 3, 5 and 7, and then hides the lock markers of unlocked trucks. Each
 * tap is raycast into the scene, and a hit on an available truck stores its name in the static
 * selectedbike and usually moves on to the Loading scene. Store buttons toggle the store panel,
 * and BuyBtnClicked spends saved coins. Unlock state lives in PlayerPrefs as the string "true"
 * under gameEnum keys, so it persists between sessions.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class selectedBikeData : MonoBehaviour {

    public static string selectedbike;

    GameObject basecircle2;
    GUITexture flightdetails;
    public static selectedBikeData _instance;
    public GameObject TotalCoinsText;
    public GameObject TruckPriceText;
    public int[] TruckPrice;
    public GameObject BuyBtn;
    private static GUITexture fbShareButton;
    private RaycastHit hit = new RaycastHit();
    private Ray ray = new Ray();
    GameObject fiveUnlock;
    GameObject sevenUnlock;
    GameObject eightUnlock;
    GameObject nineUnlock;
    int bikesUnlocked;
    public static bool cameFromLevelCompeter=false;
	public static selectedBikeData mee;
	public GameObject LockImg2;
	public GameObject LockImg3;
	public GameObject LockImg4;
	public GameObject LockImg5;
	GUITexture lockTex2;
    public GameObject StorePage;
    public GameObject UnlockAllTrucksBtn;
    int remainingScore;
    GameObject truck2lock, truck3lock, truck4lock, truck5lock;
    private void Awake()
    {
        // Set in Awake, so the instance exists before any Start method runs.
        _instance = this;
        
    }
    // Use this for initialization
    void Start()
    {

        // With clickCount reset, a purchase made before it changes is priced at TruckPrice[0].
        SelectCar.clickCount = 0;
        TotalCoinsText.GetComponent<Text>().text = string.Empty + PlayerPrefs.GetInt(gameEnum.Score) ;
        mee =this;
        
        basecircle2 = GameObject.Find("basecircle");


        fiveUnlock = GameObject.Find("5Unlock");
        sevenUnlock = GameObject.Find("7Unlock");
        eightUnlock = GameObject.Find("8Unlock");
        nineUnlock = GameObject.Find("9Unlock");

        // Truck 2 is not handled here. It can be picked once LevelsUnlocked passes 2 at tap time,
        // but its flag is written only by the purchase and unlock code below.
        if(PlayerPrefs.GetInt(gameEnum.LevelsUnlocked) > 3)
        {
            PlayerPrefs.SetString(gameEnum.Truck3UnLocked, "true");
        }
        if (PlayerPrefs.GetInt(gameEnum.LevelsUnlocked) > 5)
        {
            PlayerPrefs.SetString(gameEnum.Truck4UnLocked, "true");
        }
        if (PlayerPrefs.GetInt(gameEnum.LevelsUnlocked) > 7)
        {
            PlayerPrefs.SetString(gameEnum.Truck5UnLocked, "true");
        }
        // This runs after the writes above, so newly unlocked trucks already show without locks.
        checkBikesLockStatus();
        
    }

    // Update is called once per frame
    void Update()
    {


        

        if (Input.GetMouseButtonDown(0))
        {
            movementcontrol(Input.mousePosition);

            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The ray reaches only 20 units from the main camera. truck1 can always be picked, and
            // the others need LevelsUnlocked above their thresholds (2, 3, 5 and 7) or their unlock
            // flag, set by a purchase.
            if (Physics.Raycast(ray, out hit, 20))
            {

              print(hit.transform.name);
                
                if (hit.transform.name == "truck1")
                {
                    selectedbike = "truck1";
                    goToOtherLevel();
                }
                if (hit.transform.name == "truck2" && (PlayerPrefs.GetInt(gameEnum.LevelsUnlocked) > 2 || PlayerPrefs.GetString(gameEnum.Truck2UnLocked) == "true")) 
                {
                    selectedbike = "truck2";
                    goToOtherLevel();
                }
                if (hit.transform.name == "truck3" && (PlayerPrefs.GetInt(gameEnum.LevelsUnlocked) > 3 || PlayerPrefs.GetString(gameEnum.Truck3UnLocked) == "true"))
                {
                    selectedbike = "truck3";
                    goToOtherLevel();
                }
                if (hit.transform.name == "truck4" && (PlayerPrefs.GetInt(gameEnum.LevelsUnlocked) > 5 || PlayerPrefs.GetString(gameEnum.Truck4UnLocked) == "true"))
                {
                    selectedbike = "truck4";
                    goToOtherLevel();
                }
                if (hit.transform.name == "truck5" && (PlayerPrefs.GetInt(gameEnum.LevelsUnlocked) > 7 || PlayerPrefs.GetString(gameEnum.Truck5UnLocked) == "true"))
                {
                    selectedbike = "truck5";
                    goToOtherLevel();
                }

                print(hit.transform.name + "hit.transform.name");
                
            }

           
        }

        


    }
    void goToOtherLevel()
    {
        // When arriving from level completion, the first pick only records selectedbike and clears
        // the flag, staying on this screen. Later picks hand selectlevel.kklevelname to the
        // Loading scene and load it.
        if(cameFromLevelCompeter)
        {
            cameFromLevelCompeter = false;
        }
        else
        {
			Loading.levelName = selectlevel.kklevelname;
			Application.LoadLevel ("Loading");

        }
        

    }
    public void checkBikesLockStatus()
    {

        // The lock objects are looked up only while unset. GameObject.Find sees only active
        // objects, so all four must be active on the first call or GetComponent below throws.
        // Later calls reuse the cached references after the locks are hidden.
        if (!truck2lock) truck2lock = GameObject.Find("truck2lock");
        if (!truck3lock) truck3lock = GameObject.Find("truck3lock");
        if (!truck4lock) truck4lock = GameObject.Find("truck4lock");
        if (!truck5lock) truck5lock = GameObject.Find("truck5lock");

        // Each lock is sized from screen width alone, a fifth by a tenth, so a 1280-wide screen
        // gives 256 × 128.
        truck2lock.GetComponent<GUITexture>().pixelInset = new Rect(0, 0, Screen.width / 5, Screen.width / 10);
        truck3lock.GetComponent<GUITexture>().pixelInset = new Rect(0, 0, Screen.width / 5, Screen.width / 10);
        truck4lock.GetComponent<GUITexture>().pixelInset = new Rect(0, 0, Screen.width / 5, Screen.width / 10);
        truck5lock.GetComponent<GUITexture>().pixelInset = new Rect(0, 0, Screen.width / 5, Screen.width / 10);
        if(PlayerPrefs.GetString(gameEnum.Truck2UnLocked) == "true")
        {
            // Hiding happens only while the lock is still active, and any unlocked truck also
            // hides the shared BuyBtn.
            if(truck2lock.gameObject.activeInHierarchy)
            {
               
                truck2lock.gameObject.SetActive(false);
				LockImg2.SetActive(false);
                BuyBtn.SetActive(false);
            }

        }
        if (PlayerPrefs.GetString(gameEnum.Truck3UnLocked) == "true")
        {
            if(truck3lock.activeInHierarchy)
            {
                truck3lock.SetActive(false);
                LockImg3.SetActive(false);
                BuyBtn.SetActive(false);
            }
           
        }
        if (PlayerPrefs.GetString(gameEnum.Truck4UnLocked) == "true")
        {
            if(truck4lock.activeInHierarchy)
            {
                truck4lock.SetActive(false);
                LockImg4.SetActive(false);
                BuyBtn.SetActive(false);
            }
            
        }
        if (PlayerPrefs.GetString(gameEnum.Truck5UnLocked) == "true")
        {
            if (truck5lock.activeInHierarchy)
            {
                truck5lock.SetActive(false);
                LockImg5.SetActive(false);
                BuyBtn.SetActive(false);
            }

        }

		print ("Status" + gameEnum.Truck2UnLocked + gameEnum.Truck3UnLocked + gameEnum.Truck3UnLocked  + gameEnum.Truck4UnLocked);
       
    }
    /// <summary>
    /// Only the saved flags change here, and the lock markers stay until checkBikesLockStatus runs
    /// again.
    /// </summary>
    public static void UnlockAllTrucks()
    {

		PlayerPrefs.SetString (gameEnum.Truck2UnLocked , "true");
		PlayerPrefs.SetString (gameEnum.Truck3UnLocked , "true");
		PlayerPrefs.SetString (gameEnum.Truck4UnLocked , "true");
		PlayerPrefs.SetString (gameEnum.Truck5UnLocked , "true");
    }
  
    void movementcontrol(Vector2 position)
    {
        

    }

    IEnumerator waitforgplusclicked()
    {

        
		Application.OpenURL("market://details?id=com.timuzsolutions.bombtransport3d");
        yield return new WaitForSeconds(3);


        PlayerPrefs.SetString(gameEnum.gplusclicked, "true");
        PlayerPrefs.SetString(gameEnum.Truck2UnLocked, "true");
        fbShareButton.gameObject.SetActive(false);

    }
    public static void unlockShareBike()
    {
        print("unity google fbcliked before");

        print("unity google fbclicked after");
    }

    public void StoreBtnCLicked()
    {
        // The unlock-all button is hidden while the store is open and shown again by the back
        // button.
        StorePage.SetActive(true);
        UnlockAllTrucksBtn.SetActive(false);
    }
    public void Store_BackBtnClicked()
    {
        StorePage.SetActive(false);
        UnlockAllTrucksBtn.SetActive(true);
    }

    public void UnlockAllTrucksBtnClicked()
    {
        // The purchase itself is handed to AdManager's instance, and nothing is saved here.
        AdManager.instance.BuyItem(2, true, null);
    }

    public void BuyBtnClicked()
    {

        // The price is picked by SelectCar.clickCount, which must be a valid TruckPrice index.
        // With 500 coins and a price of 300, 200 is saved and shown.
        if(TruckPrice[SelectCar.clickCount] <= PlayerPrefs.GetInt(gameEnum.Score))
        {
            Debug.Log("you can buy the truck ");

            remainingScore = PlayerPrefs.GetInt(gameEnum.Score) - TruckPrice[SelectCar.clickCount];
            PlayerPrefs.SetInt(gameEnum.Score, remainingScore);
            TotalCoinsText.GetComponent<Text>().text = string.Empty + PlayerPrefs.GetInt(gameEnum.Score);
            // Index 1 is truck 2. Its flag is saved and lock status is rechecked so its lock
            // disappears at once.
            if(SelectCar.clickCount == 1)
            {
                PlayerPrefs.SetString(gameEnum.Truck2UnLocked, "true");
                checkBikesLockStatus();

            }
        }
    }
}
