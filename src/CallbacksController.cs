/*
 * Applies the results of rewarded video ads and in-app purchases. Ad rewards add coins to the
 * score saved in PlayerPrefs. Non-consumable purchases save unlock values, set static flags on
 * AdManager and refresh the level or vehicle menu when that menu is loaded. Other code reaches the
 * component through the static instance that Awake assigns.
 */
using UnityEngine;
using System;
public class CallbacksController : MonoBehaviour
{
    /// <summary>
    /// Stays null until a CallbacksController runs Awake; if several exist, the last one to wake
    /// replaces the others.
    /// </summary>
    public static CallbacksController instance;
    private void Awake()
    {
        instance = this;
    }

    //called when a Video Ad ends
    public void VideoRewardCallback(bool isRewarded)
    {
        // When the ad was not rewarded, nothing at all changes.
        if (isRewarded)
        {
            // The kind of reward is not passed in; it is read from AdManager when the callback
            // runs.
            switch (AdManager.instance.VideoRewardType)
            {
                case AdManager.RewardType.Coins:
                    Debug.Log("------ Give coins as reward");
                    // Passing RewardType.Coins means AddCoins adds the coins without opening the
                    // popup.
                    AddCoins(AdManager.instance.VideoRewardCoins, AdManager.RewardDescType.WatchVideo, AdManager.RewardType.Coins);
                    break;
                case AdManager.RewardType.DoubleCoins:
                    Debug.Log("----- Give Double coins as reward");
                    break;
                case AdManager.RewardType.Resume:
                    Debug.Log("----- Resume Game play");
                    break;
                default:
                    break;
            }
        }
    }

    public void InAppCallBacks(string productID)
    {
        // Product IDs are matched by their position in NonConsumableProducts, with an exact,
        // case-sensitive ordinal comparison. The first match wins, and an ID that matches no entry
        // changes nothing.
        if (String.Equals(productID, InAppController.instance.NonConsumableProducts[0], StringComparison.Ordinal))
        {
            //Remove ADs
            Debug.Log("Purchase Success product ID=" + productID);
            // The no-ads flag is saved as the string "true", not as an int.
            PlayerPrefs.SetString("NoAds", "true");
        }
        else if (String.Equals(productID, InAppController.instance.NonConsumableProducts[1], StringComparison.Ordinal))
        {
            Debug.Log("Purchase Success product ID=" + productID);
            //Unlock All levels
            PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, 10);
            // Unity's object-to-bool test skips the refresh when no level menu exists or it has
            // been destroyed.
            if (selectlevel._instance)
            {
                selectlevel._instance.checklocks();
                selectlevel._instance.UnlockAllLEvelsBtn.SetActive(false);
            }
            // The static flag is set as well as the saved value.
            AdManager.LevelsUnlocked = 1;
        }
        else if (String.Equals(productID, InAppController.instance.NonConsumableProducts[2], StringComparison.Ordinal))
        {
            Debug.Log("Purchase Success product ID=" + productID);
            //Unlock All Vehicles
            PlayerPrefs.SetString(gameEnum.vehicleBought, "11111");
            // This static call runs whether or not the vehicle menu is loaded.
            selectedBikeData.UnlockAllTrucks();
            // When the car menu is not loaded, only the saved strings and the AdManager flag
            // change.
            if (selectedBikeData._instance)
            {
                selectedBikeData._instance.UnlockAllTrucksBtn.SetActive(false);
                selectedBikeData._instance.checkBikesLockStatus();
            }
            AdManager.UpgradeUnlocked = 1;
        }
        else if (String.Equals(productID, InAppController.instance.NonConsumableProducts[3], StringComparison.Ordinal))
        {
            // Index 3 applies both the level unlock and the vehicle unlock.
            Debug.Log("Purchase Success product ID=" + productID);
            //Unlock All Levels
            PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, 10);
            if (selectlevel._instance)
            {
                selectlevel._instance.UnlockAllLEvelsBtn.SetActive(false);
                selectlevel._instance.checklocks();
            }
            AdManager.LevelsUnlocked = 1;

            //Unlock All Vehicles
            PlayerPrefs.SetString(gameEnum.vehicleBought, "11111");
            selectedBikeData.UnlockAllTrucks();
            if (selectedBikeData._instance)
            {
                selectedBikeData._instance.checkBikesLockStatus();
                selectedBikeData._instance.UnlockAllTrucksBtn.SetActive(false);
            }
            AdManager.UpgradeUnlocked = 1;
        }
        else if (String.Equals(productID, InAppController.instance.NonConsumableProducts[4], StringComparison.Ordinal))
        {
            // Index 4 has the same effects as index 1.
            Debug.Log("Purchase Success product ID=" + productID);
            //All Levels unlocked
            PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, 10);
            if (selectlevel._instance)
            {
                selectlevel._instance.UnlockAllLEvelsBtn.SetActive(false);
                selectlevel._instance.checklocks();
            }
            AdManager.LevelsUnlocked = 1;
        }
        else if (String.Equals(productID, InAppController.instance.NonConsumableProducts[5], StringComparison.Ordinal))
        {
            // Index 5 has the same effects as index 2.
            Debug.Log("Purchase Success product ID=" + productID);
            //All Vehicles unlocked
            PlayerPrefs.SetString(gameEnum.vehicleBought, "11111");
            selectedBikeData.UnlockAllTrucks();
            if (selectedBikeData._instance)
            {
                selectedBikeData._instance.UnlockAllTrucksBtn.SetActive(false);
                selectedBikeData._instance.checkBikesLockStatus();
            }
            AdManager.UpgradeUnlocked = 1;
        }
    }

    /// <summary>
    /// With the defaults, a call such as AddCoins(50) is treated as a watched-video coin reward, so
    /// no popup is shown.
    /// </summary>
    public void AddCoins(int coins, AdManager.RewardDescType rewardDescType = AdManager.RewardDescType.WatchVideo, AdManager.RewardType rewardType = AdManager.RewardType.Coins)
    {
        Debug.Log("Coins for welcome " + coins);
        // The coins are added to the saved score. For example, a stored 100 plus 50 coins gives
        // 150, and a missing key counts as 0.
        PlayerPrefs.SetInt(gameEnum.Score, PlayerPrefs.GetInt(gameEnum.Score) + coins);

        // The popup opens for every reward type except WatchVideoAgain and Coins. For example,
        // DoubleCoins shows the popup, while Coins does not.
        if (rewardType != AdManager.RewardType.WatchVideoAgain && rewardType != AdManager.RewardType.Coins)
        {
            CoinsAddedPopUp.instance.Open(coins, rewardDescType);
        }
    }
}
