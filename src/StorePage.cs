/*
 * Each time the page is enabled, it hides store buttons for purchases already made, using a saved
 * no-ads string and the unlock values on AdManager. Awake publishes the most recent instance
 * statically.
 */
using UnityEngine;
using UnityEngine.UI;

public class StorePage : MonoBehaviour {

public static StorePage _instance;

public GameObject NoAdsBtn,UnlockAllLevelsBtn,UnlockAllTrucksBtn,UnlockAllBtn;




// Use this for initialization
void Awake () {
_instance = this;

}

private void OnEnable()
{
SetBtnsDisable();

}

void SetBtnsDisable()
{
// Buttons are only ever hidden here, never shown again, so a button stays off once its condition
// has held.
if (PlayerPrefs.GetString("NoAds") == "true")
{
NoAdsBtn.SetActive(false);
}
if (AdManager.LevelsUnlocked == 1)
{
NoAdsBtn.SetActive(false);

UnlockAllLevelsBtn.SetActive(false);
}
if (AdManager.UpgradeUnlocked == 1)
{
NoAdsBtn.SetActive(false);

UnlockAllTrucksBtn.SetActive(false);
}
// Only when both unlock values equal 1 does the combined unlock button hide.
if (AdManager.UpgradeUnlocked == 1 && AdManager.LevelsUnlocked == 1)
{
NoAdsBtn.SetActive(false);

UnlockAllLevelsBtn.SetActive(false);
UnlockAllTrucksBtn.SetActive(false);
UnlockAllBtn.SetActive(false);

}



}



// Update is called once per frame
void Update () {
	
}
}
