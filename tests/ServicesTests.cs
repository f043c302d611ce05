/*
 * Tests for the game's ad, web view, Facebook share, in-app purchase and coin-reward services, run
 * through a scripted host: Play launches and loads scenes, advances frames or seconds, taps
 * objects and records log lines, while HostInput, SceneHost and the platform managers stand in for
 * keys, prefs, quitting and plugin callbacks. Services keep static state (gameConfigs counters,
 * WebViewTest flags, FacebookAndroid session, AdManager unlock counters), so each test resets what
 * it relies on before Play.Launch. The log is cleared just before the step under test, so counts
 * cover only that step.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class ServicesTests
{
    /// <summary>
    /// Log lines the two ad networks write when an interstitial appears; tests count them with
    /// Play.Count.
    /// </summary>
    const string AdMobShown = "[admob] interstitial shown", ChartboostShown = "[chartboost] interstitial shown";


    // The ad counters and flags as a new run has them.
    static void FreshAds(int menuVisits = 0)
    {
        gameConfigs.adMobsCount = 0;
        gameConfigs.adshowenAt = -60;
        gameConfigs.delaytoAdMobReq = 0;
        gameConfigs.AdMobReqDone = false;
        // Seeds the menu visit counter, so a test can start as if the menu had already been seen
        // that many times.
        menu.showedtimes = menuVisits;
    }

    static void Back()
    {
        // The frame lets the scene handle the key before the caller asserts on the result.
        HostInput.Key("escape");
        Play.Frames(1);
    }

    /// <summary>
    /// Feeds the value through query parameter a into the second web view, the way a link on its
    /// page would.
    /// </summary>
    static void Link(string value) => WebViewTest.mee.webview2.LoadURL("http://x/?a=" + value);

    static void LevelFailPage()
    {
        // Cleared first, so counts cover only this visit; the two seconds let the page run its
        // actions.
        Play.Log.Clear();
        Play.Load("levelfail");
        Play.Seconds(2);
    }

    [Fact]
    public void TheMenuRunsItsPageActionsFromTheSettings()
    {
        FreshAds();
        Play.Launch();
        Play.Frames(3);
        Assert.Equal("Menu", Application.loadedLevelName);
        // Action lines end with the action name after the last '*', so splitting on '*' and taking
        // the last piece gives "admob" or "chartboost".
        var actions = Play.Log.Where(l => l.StartsWith("unity Run Action")).Select(l => l.Split('*').Last());
        Assert.Equal(new[] { "admob", "chartboost" }, actions);
        Assert.Equal(1, Play.Count(AdMobShown));
        // The launch is only the first menu visit, too early for Chartboost.
        Assert.Equal(0, Play.Count(ChartboostShown));
    }

    [Fact]
    public void AdMobWaitsForItsTimerThenGivesWayToChartboostPastItsLimit()
    {
        FreshAds();
        Play.Launch();
        LevelFailPage();
        // The AdMob timer has not run out yet, so this first failure page shows no ad at all.
        Assert.Equal(0, Play.Count(AdMobShown) + Play.Count(ChartboostShown));
        Play.Seconds(LoadXML.AdmobTimer);
        LevelFailPage();
        Assert.Equal(1, Play.Count(AdMobShown));
        // With the count at AdmobMaxReq AdMob still shows; one more, AdmobMaxReq + 1, and
        // Chartboost shows instead, so the limit is passed only above AdmobMaxReq.
        foreach (var (count, shown) in new[] { (LoadXML.AdmobMaxReq, AdMobShown), (LoadXML.AdmobMaxReq + 1, ChartboostShown) })
        {
            gameConfigs.adMobsCount = count;
            // Each pass waits past the timer again, so the timer is never the reason AdMob is
            // skipped.
            Play.Seconds(LoadXML.AdmobTimer + 1);
            LevelFailPage();
            Assert.Equal(1, Play.Count(AdMobShown) + Play.Count(ChartboostShown));
            Assert.Equal(1, Play.Count(shown));
        }
    }

    [Fact]
    public void NoAdsStopsEveryAd()
    {
        // A shared save file lets the second launch read the NoAds pref written after the first.
        string saves = Path.GetTempFileName();
        Play.Launch(saves);
        PlayerPrefs.SetString("NoAds", "true");
        // Five menu visits and AdMob pushed past its limit put both networks in a state where they
        // would otherwise show.
        FreshAds(menuVisits: 5);
        Play.Launch(saves);
        Play.Frames(3);
        gameConfigs.adMobsCount = LoadXML.AdmobMaxReq + 1;
        Play.Load("levelfail");
        Play.Seconds(2);
        // The page still runs its chartboost action; only the interstitial is held back.
        Assert.True(Play.Logged("unity Run Action****************chartboost"));
        Assert.DoesNotContain(Play.Log, l => l.Contains("interstitial shown"));
    }

    [Fact]
    public void ChartboostShowsFromTheThirdMenuVisit()
    {
        FreshAds();
        Play.Launch();
        // The launch was the first visit and this load is the second, so Chartboost is still held
        // back; the next load is the third.
        Play.Load("Menu");
        Assert.Equal(0, Play.Count(ChartboostShown));
        Play.Load("Menu");
        Assert.Equal(1, Play.Count(ChartboostShown));
    }

    [Fact]
    public void ANewInterstitialIsAskedForTenSecondsAfterOneCloses()
    {
        FreshAds();
        Play.Launch();
        // Letting launch-time activity settle and then clearing the log keeps only the request
        // that follows the close.
        Play.Seconds(11);
        Play.Log.Clear();
        AdMobAndroidManager.raiseInterstitialDismissingScreen();
        Play.Seconds(9.8f);
        Assert.Equal(0, Play.Count("[admob] interstitial requested"));
        Play.Seconds(0.4f);
        // The request comes between 9.8 and 10.2 seconds after the close, and the later 20 seconds
        // bring no second one.
        Assert.Equal(1, Play.Count("[admob] interstitial requested"));
        Play.Seconds(20);
        Assert.Equal(1, Play.Count("[admob] interstitial requested"));
    }

    [Fact]
    public void TheRateAndPromoActionsShowTheirPrompts()
    {
        FreshAds();
        Play.Launch();
        Play.Load("levelcomplete");
        // The rate prompt comes from the level-complete page's action a little after it loads.
        Play.Seconds(2.1f);
        Assert.True(Play.Logged("[rate] prompt"));
        LevelFailPage();
        Assert.NotNull(GameObject.Find("PromoSet(Clone)"));
    }

    [Fact]
    public void MoreGamesShowsItsPageAndTheBackKeyHidesItOrShowsTheExitPage()
    {
        WebViewTest.ismoreGamesShowing = false;
        Play.Launch();
        Play.Seconds(2);
        Play.Tap("mgames");
        Assert.True(Play.Logged("[webview] " + WebViewTest.mee.moreGamesPage));
        Assert.True(WebViewTest.ismoreGamesShowing && WebViewTest.mee.webview2.visibility);
        Back();
        // With More Games showing, the back key only hides it.
        Assert.False(WebViewTest.ismoreGamesShowing || WebViewTest.mee.webview2.visibility);
        Back();
        // With nothing showing, the back key opens the exit page in the same web view.
        Assert.True(Play.Logged("[webview] " + WebViewTest.mee.exitPage));
        Assert.True(WebViewTest.mee.webview2.visibility);
        Link("no");
        Assert.False(WebViewTest.mee.webview2.visibility);
        // Reopens the exit page so the "yes" link comes from it.
        Back();
        Link("yes");
        Assert.True(Play.Logged("[url] " + LoadXML.exitGame) && Play.Logged("[quit]"));
        Assert.True(SceneHost.quit);
    }

    [Fact]
    public void EachWebLinkValueDoesItsPart()
    {
        // "yes" opens the exit-game URL and quits; "no" hides the page; "rateit" opens a fixed
        // market URL; a dotted id opens the market page for that id; other values leave the page
        // showing and open nothing.
        var cases = new (string value, bool shown, string url, bool quit)[]
        {
            ("yes", true, LoadXML.exitGame, true),
            ("no", false, null, false),
            ("rateit", false, "market://details?id=com.calvivia.aeroplaneparking3d", false),
            ("com.a.bcd", true, "market://details?id=com.a.bcd", false),
            ("12345678", true, null, false),
        };
        foreach (var c in cases)
        {
            // A fresh launch per case resets visibility and the quit flag.
            Play.Launch();
            // The page is opened first so that "no" has something to hide.
            AdManager.instance.ShowMoreGames();
            Play.Log.Clear();
            Link(c.value);
            Assert.Equal(c.shown, WebViewTest.mee.webview2.visibility);
            Assert.Equal(c.shown, WebViewTest.ismoreGamesShowing);
            Assert.Equal(c.url == null ? new string[0] : new[] { "[url] " + c.url }, Play.Log.Where(l => l.StartsWith("[url]")));
            Assert.Equal(c.quit, SceneHost.quit);
        }
    }

    [Fact]
    public void ShareLogsInAsksToPublishThenPostsAndMarksThePrefs()
    {
        gameConfigs.resetAll();
        // With no session and no permissions, every step of the flow has to be asked for.
        FacebookAndroid.sessionValid = false;
        FacebookAndroid.permissions.Clear();
        Play.Launch();
        Play.Load("levelcomplete");
        Play.Seconds(2);
        Play.Tap("whatsapp");
        Assert.True(Play.Logged("[facebook] login asked: email"));
        Assert.False(Play.Logged("[facebook] permission asked"));
        FacebookManager.raiseSessionOpened();
        // Publish permission is asked only after the login session opens, and the post only after
        // that permission is granted.
        Assert.True(Play.Logged("[facebook] permission asked: publish_actions"));
        Assert.False(Play.Logged("[facebook] post asked"));
        FacebookManager.raiseReauthorizationSucceeded();
        Assert.True(Play.Logged("[facebook] post asked"));
        // The shared flag is still "false" until the share dialog reports success.
        Assert.Equal("false", PlayerPrefs.GetString("facebookshared"));
        FacebookManager.raiseShareDialogSucceeded(new Dictionary<string, object>());
        Assert.Equal("true", PlayerPrefs.GetString("facebookshared"));
        Assert.Equal("true", PlayerPrefs.GetString("gplusclicked"));
    }

    [Fact]
    public void ASecondShareWaitsForResetAll()
    {
        gameConfigs.resetAll();
        // An open session that already holds publish_actions lets FacebookShare go straight to the
        // post.
        FacebookAndroid.sessionValid = true;
        FacebookAndroid.permissions.Add("publish_actions");
        Play.Launch();
        AdManager.instance.FacebookShare(0);
        AdManager.instance.FacebookShare(0);
        // The second call asks for no post; the share stays blocked until gameConfigs.resetAll
        // runs again.
        Assert.Equal(1, Play.Count("[facebook] post asked"));
        gameConfigs.resetAll();
        AdManager.instance.FacebookShare(0);
        Assert.Equal(2, Play.Count("[facebook] post asked"));
    }

    [Fact]
    public void AStoreOfferAsksBillingWhichAnswersUnpaid()
    {
        AdManager.LevelsUnlocked = AdManager.UpgradeUnlocked = 0;
        Play.Launch();
        Play.Load("Store");
        // Snapshot of every pref, to show the unpaid answers changed nothing.
        var saved = SceneHost.Prefs.ToList();
        foreach (var offer in new[] { "NoAdsBtn", "UnlockAllLevelsBtn", "UnlockAllTrucksBtn", "UnlockAllBtn" }) Play.Tap(offer);
        foreach (var id in InAppController.instance.NonConsumableProducts.Take(4)) Assert.True(Play.Logged("[billing] " + id + ": not paid"));
        Assert.Equal(saved, SceneHost.Prefs);
        InAppController.instance.CompletePurchase("remove_ads");
        // A completed purchase, unlike a tap, does write the pref.
        Assert.Equal("true", PlayerPrefs.GetString("NoAds"));
    }

    [Fact]
    public void EachProductUnlocksItsPartWithOrWithoutItsScreen()
    {
        // Failures are gathered across all 18 runs, six products on three screens, so one run
        // reports every mismatch.
        var wrong = new List<string>();
        for (int product = 0; product < 6; product++)
            foreach (var screen in new[] { "Menu", "levelselectionpage", "TruckSelection" })
            {
                AdManager.LevelsUnlocked = AdManager.UpgradeUnlocked = 0;
                Play.Launch();
                Play.Load(screen);
                InAppController.instance.CompletePurchase(InAppController.instance.NonConsumableProducts[product]);
                Play.Frames(1);
                // Product 0 removes ads, 1 and 4 unlock levels, 2 and 5 unlock trucks, and 3 does
                // both.
                bool noAds = product == 0, levels = product is 1 or 3 or 4, trucks = product is 2 or 3 or 5;
                void Check(bool ok, string what) { if (!ok) wrong.Add(product + " on " + screen + ": " + what); }
                Check(PlayerPrefs.GetString("NoAds") == (noAds ? "true" : "false"), "NoAds");
                // Unlocking levels stores 10; otherwise the pref stays at 1.
                Check(PlayerPrefs.GetInt("LevelsUnlocked") == (levels ? 10 : 1), "LevelsUnlocked");
                Check(AdManager.LevelsUnlocked == (levels ? 1 : 0), "AdManager.LevelsUnlocked");
                Check(AdManager.UpgradeUnlocked == (trucks ? 1 : 0), "AdManager.UpgradeUnlocked");
                foreach (var key in new[] { "bike1data", "bike2data", "bike3data", "bike4data" })
                    Check(PlayerPrefs.GetString(key) == (trucks ? "true" : "false"), key);
                if (screen == "levelselectionpage")
                {
                    // On the level page a levels purchase must hide the tenth level's lock and its
                    // own offer button.
                    Check(Play.Shown("lock10") != levels, "lock10");
                    Check(Play.Shown("UnlockAllLevelsBtn") != levels, "UnlockAllLevelsBtn");
                }
                if (screen == "TruckSelection")
                {
                    foreach (var name in new[] { "truck5lock", "UnlockAllTrucksBtn" }) Check(Play.Shown(name) != trucks, name);
                    // A bought truck is picked whatever the levels: truck2 needs more than 2, truck5 more than 7.
                    string pick = product % 2 == 0 ? "truck2" : "truck5";
                    Play.Tap(pick);
                    // For example, product 4 unlocks only levels yet truck2 still leads to
                    // Loading, while product 0 taps truck2 and stays.
                    Check((Application.loadedLevelName == "Loading") == (trucks || levels), pick + " picked");
                }
                // A purchase made on a screen without the unlocked objects must still log no
                // error.
                Check(!Play.Logged("[error]"), "error logged");
            }
        Assert.True(wrong.Count == 0, string.Join("; ", wrong));
    }

    [Fact]
    public void AnUnknownProductChangesNothing()
    {
        AdManager.LevelsUnlocked = AdManager.UpgradeUnlocked = 0;
        Play.Launch();
        Play.Load("levelselectionpage");
        var saved = SceneHost.Prefs.ToList();
        // Ids match case-sensitively: "REMOVE_ADS" does nothing, though "remove_ads" sets NoAds.
        foreach (var id in new[] { "bogus", "REMOVE_ADS" }) InAppController.instance.CompletePurchase(id);
        Assert.Equal(saved, SceneHost.Prefs);
        Assert.Equal(0, AdManager.LevelsUnlocked + AdManager.UpgradeUnlocked);
        // The level page keeps its second level's lock.
        Assert.NotNull(GameObject.Find("lock2"));
    }

    [Fact]
    public void AddCoinsAndVideoRewardsAddToTheStoredCoins()
    {
        Play.Launch();
        var callbacks = CallbacksController.instance;
        PlayerPrefs.SetInt("Score", 250);
        // 250 + 50 gives the 300 checked next.
        callbacks.AddCoins(50);
        Assert.Equal(300, PlayerPrefs.GetInt("Score"));
        // An unfinished video adds no coins.
        callbacks.VideoRewardCallback(false);
        Assert.Equal(300, PlayerPrefs.GetInt("Score"));
        AdManager.instance.VideoRewardType = AdManager.RewardType.Coins;
        callbacks.VideoRewardCallback(true);
        Assert.Equal(300 + AdManager.instance.VideoRewardCoins, PlayerPrefs.GetInt("Score"));
        Play.Frames(1);
        // Plain AddCoins and the coin video reward put no "coins added" message on screen.
        Assert.DoesNotContain(SceneHost.GuiLog, l => l.Contains("coins added"));
        callbacks.AddCoins(20, AdManager.RewardDescType.WatchVideo, AdManager.RewardType.DoubleCoins);
        Play.Frames(1);
        // With a reward description and type, AddCoins shows its message on the next GUI frame.
        Assert.Contains(SceneHost.GuiLog, l => l.Contains("\"20 coins added\""));
    }
}
