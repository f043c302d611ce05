using UnityEngine;

/// <summary>
/// The screens' one door to ads, more games, sharing, rating, purchases and the sign-in services. Each
/// call is handed on to gameConfigs, the billing controller or the sign-in services.
/// </summary>
public class AdManager : MonoBehaviour
{
    public enum PageType { Menu, InGame, LC, LF, Upgrade, LvlSelection }
    public enum RewardType { Coins, DoubleCoins, Resume, WatchVideoAgain }
    public enum RewardDescType { WatchVideo }

    public static AdManager instance;
    // 1 once all levels, or all trucks, are bought; each launch starts from the saves.
    public static int LevelsUnlocked;
    public static int UpgradeUnlocked;
    public RewardType VideoRewardType;
    public int VideoRewardCoins;

    void Awake()
    {
        instance = this;
        LevelsUnlocked = PlayerPrefs.GetInt(gameEnum.LevelsUnlocked) >= 10 ? 1 : 0;
        UpgradeUnlocked = PlayerPrefs.GetString(gameEnum.vehicleBought) == "11111" ? 1 : 0;
    }

    /// <summary>
    /// Runs the ad actions that the settings give the screen's page. The upgrade and level selection
    /// screens have no page, so nothing runs there.
    /// </summary>
    public void RunActions(PageType page, int level, int score)
    {
        switch (page)
        {
            case PageType.Menu:
                gameConfigs.mee.runActions(LoadXML.MENU_page);
                break;
            case PageType.InGame:
                gameConfigs.mee.runActions(LoadXML.INGAME_page);
                break;
            case PageType.LC:
                gameConfigs.mee.runActions(LoadXML.LEVELCOMPLETE_page);
                break;
            case PageType.LF:
                gameConfigs.mee.runActions(LoadXML.LEVELFAIL_page);
                break;
        }
    }

    public void ShowMoreGames()
    {
        gameConfigs.moreGames();
    }

    // 0 shares a link; any other value asks for a screenshot as well.
    public void FacebookShare(int shareType)
    {
        gameConfigs.postOnFacebook(shareType != 0);
    }

    public void ShowRatePopUp()
    {
        gameConfigs.rateUs();
    }

    public void BuyItem(int productIndex, bool nonConsumable = true, System.Action onBought = null)
    {
        InAppController.instance.BuyProduct(InAppController.instance.NonConsumableProducts[productIndex]);
    }

    public void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }

    public void ShowLeaderBoards()
    {
        Social.ShowLeaderboardUI();
    }
}
