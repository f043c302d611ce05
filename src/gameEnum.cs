/*
 * Holds shared string constants as static fields, to be read by other classes.
 */
using UnityEngine;

public class gameEnum : MonoBehaviour {
	
	public static string Score = "Score";
	public static string LevelsUnlocked = "LevelsUnlocked";
	/// <summary>
	/// The four truck fields hold bike-named strings, so code reading them gets those strings, not
	/// the field names.
	/// </summary>
	public static string Truck2UnLocked = "bike1data";
	public static string Truck3UnLocked = "bike2data";
	public static string Truck4UnLocked = "bike3data";
	public static string Truck5UnLocked = "bike4data";
	public static string NoAds = "NoAds";
	public static string gplusclicked = "gplus" ;
	public static string ShareToUnlock = "ShareToUnlock";
	public static string vehicleBought = "vehicleBought";
	public static string _SceneToLoad = "_SceneToLoad";
	
	
	void Start () {
	
	}
}
