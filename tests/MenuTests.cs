/*
 * Drives the title menu, the box menu in the controlspage scene, the Loading scene, settings,
 * pause and the store through Play's launches and taps. It checks which scene each tap reaches and
 * what it writes to saves, static flags and the log. Tests that loop over cases relaunch for each
 * one, so every case starts from the splash with its own saves file.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Offer button names in mask order; the store test pairs each with the product at the same
    /// index in NonConsumableProducts, and the shown-mask strings are built in this order.
    /// </summary>
    static readonly string[] Offers = { "NoAdsBtn", "UnlockAllLevelsBtn", "UnlockAllTrucksBtn", "UnlockAllBtn" };

    /// <summary>
    /// Three seconds is 180 frames, enough for the splash to have moved on to the Menu scene.
    /// </summary>
    static void Menu()
    {
        Play.Launch();
        Play.Seconds(3);
    }

    /// <summary>
    /// A box counts as face up when its rotated up axis is within about 25 degrees of world up, a y
    /// above 0.9.
    /// </summary>
    static bool Up(string box) => (GameObject.Find(box).transform.rotation * Vector3.up).y > 0.9f;

    [Fact]
    public void TheTitleMenuSeedsTheVehiclesCountsVisitsAndItsStartBoxOpensTheBoxMenu()
    {
        // showedtimes is static and outlives a test, so it is zeroed here; the two Menu loads
        // below then make it 2.
        menu.showedtimes = 0;
        Menu();
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal("10000", PlayerPrefs.GetString("vehicleBought"));
        Assert.True(Play.Logged("Run Action****************admob") && Play.Logged("Run Action****************chartboost"));
        // The reload must keep this value, which shows the 10000 seed does not overwrite an entry
        // already saved.
        PlayerPrefs.SetString("vehicleBought", "11000");
        Play.Load("Menu", 180);
        Assert.Equal("11000", PlayerPrefs.GetString("vehicleBought"));
        Assert.Equal(2, menu.showedtimes);
        Play.Tap("newStart");
        Assert.Equal("controlspage", Application.loadedLevelName);
    }

    [Fact]
    public void TheTitleButtonsOpenSettingsStoreMoreGamesAndTheStorePageOnceAVisit()
    {
        foreach (var (button, scene) in new[] { ("SettingsBtn", "settingsnew"), ("storebtn", "Store") })
        {
            Menu();
            Play.Tap(button);
            Assert.Equal(scene, Application.loadedLevelName);
        }
        Menu();
        WebViewTest.ismoreGamesShowing = false;
        Play.Tap("mgames");
        Assert.True(WebViewTest.ismoreGamesShowing);
        // The first tap logs this store URL, a second tap in the same visit adds nothing, and a
        // reload of Menu allows one more.
        const string rate = "[url] market://details?id=com.example.bombtransport3d";
        Menu();
        Play.Tap("rateUs");
        Play.Tap("rateUs");
        Assert.Equal(1, Play.Log.Count(l => l == rate));
        Play.Load("Menu", 180);
        Play.Tap("rateUs");
        Assert.Equal(2, Play.Log.Count(l => l == rate));
    }

    [Fact]
    public void TheLevelsBoxFlipsThenGoesThroughLoadingToLevelSelection()
    {
        Menu();
        Play.Tap("newStart");
        Play.Seconds(3);
        Assert.True(Up("BoxLevels"));
        Play.Tap("BoxLevels");
        Play.Frames(30);
        Assert.Equal("controlspage", Application.loadedLevelName);
        Assert.False(Up("BoxLevels"));
        Play.Frames(10);
        Assert.Equal("Loading", Application.loadedLevelName);
        Play.Seconds(1.2f);
        Assert.Equal("levelselectionpage", Application.loadedLevelName);
    }

    [Fact]
    public void TheShopAndSettingsBoxesGoThroughLoadingAndTheMoreGamesBoxShowsThePage()
    {
        // Each box waits 0.7 s (42 frames) before Loading shows, then Loading needs 1.2 s (72
        // frames) more to open the target scene.
        foreach (var (box, scene) in new[] { ("BoxShop", "Store"), ("BoxSettings", "settingsnew") })
        {
            Play.Launch();
            Play.Load("controlspage", 180);
            Play.Tap(box);
            Play.Seconds(0.7f);
            Assert.Equal("Loading", Application.loadedLevelName);
            Play.Seconds(1.2f);
            Assert.Equal(scene, Application.loadedLevelName);
        }
        Play.Launch();
        Play.Load("controlspage", 180);
        WebViewTest.ismoreGamesShowing = false;
        Play.Tap("BoxMG");
        Assert.True(WebViewTest.ismoreGamesShowing);
        Assert.Equal("controlspage", Application.loadedLevelName);
    }

    [Fact]
    public void TheSignInButtonShowsTheSignedInTextureOnlyWhenSignedIn()
    {
        foreach (bool signed in new[] { true, false })
        {
            // isSignG is static and set before the launch, so it is in place when controlspage
            // loads; the texture name shows which state was drawn.
            GSConfig.isSignG = signed;
            Play.Launch();
            Play.Load("controlspage", 60);
            Assert.Equal(signed ? "GsignedIn" : "signingoogle", GameObject.Find("signingoogle").GetComponent<GUITexture>().texture.name);
        }
    }

    [Fact]
    public void LoadingDrawsItsWheelAndLoadsItsSceneASecondAfterProgressIsFull()
    {
        Play.Launch();
        // Loading takes its target from the static levelName; it must still be up at 54 frames and
        // gone by 66.
        Loading.levelName = "Store";
        Play.Load("Loading", 1);
        Play.Seconds(0.9f);
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Contains(SceneHost.GuiLog, l => l.StartsWith("GUI texture") && l.EndsWith(" wheel"));
        Play.Seconds(0.2f);
        Assert.Equal("Store", Application.loadedLevelName);
    }

    [Fact]
    public void SettingsMuteTogglesTheSoundAndTheOtherButtonsAnswer()
    {
        // Starting from false makes the first tap mute, volume 0, and the second unmute, volume 1.
        mute.mute1 = false;
        Play.Launch();
        Play.Load("settingsnew", 180);
        Play.Tap("mute");
        Assert.True(mute.mute1);
        Assert.Equal(0, AudioListener.volume);
        Play.Tap("mute");
        Assert.False(mute.mute1);
        Assert.Equal(1, AudioListener.volume);
        Play.Tap("fb");
        Assert.True(Play.Logged("Can Share now"));
        WebViewTest.ismoreGamesShowing = false;
        Play.Tap("mgames");
        Assert.True(WebViewTest.ismoreGamesShowing);
        Play.Tap("home");
        Assert.Equal("controlspage", Application.loadedLevelName);
    }

    [Fact]
    public void ClosingThePauseScreenResumesWithTheSoundMuteChose()
    {
        foreach (bool muted in new[] { true, false })
        {
            mute.mute1 = muted;
            // Pause sets timeScale and volume to 0; close must restore timeScale 1 and take the
            // volume from mute1, so a muted game stays silent.
            Play.StartLevel(1);
            Play.Frames(10);
            Play.Tap("pause");
            Assert.Equal(0, Time.timeScale);
            Assert.Equal(0, AudioListener.volume);
            Play.Tap("close");
            Assert.Equal(1, Time.timeScale);
            Assert.Equal(muted ? 0 : 1, AudioListener.volume);
        }
    }

    [Fact]
    public void EachStoreOfferAsksBillingWhichAnswersUnpaidSoNothingUnlocks()
    {
        // These statics outlive a launch, so they are zeroed; after the unpaid answers their sum
        // is still 0 and all four offers stay shown, mask 1111.
        AdManager.LevelsUnlocked = AdManager.UpgradeUnlocked = 0;
        Play.Launch();
        Play.Load("Store");
        for (int i = 0; i < Offers.Length; i++)
        {
            Play.Tap(Offers[i]);
            Assert.True(Play.Logged("[billing] " + InAppController.instance.NonConsumableProducts[i] + ": not paid"));
        }
        Assert.Equal(0, AdManager.LevelsUnlocked + AdManager.UpgradeUnlocked);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.Equal("false", PlayerPrefs.GetString("NoAds"));
        Assert.Equal("false", PlayerPrefs.GetString("bike1data"));
        Assert.Equal("1111", string.Concat(Offers.Select(o => GameObject.Find(o) ? "1" : "0")));
    }

    [Fact]
    public void TheStoreHidesTheOffersBoughtOnAnEarlierLaunch()
    {
        // remove_ads, all_levels, all_trucks, unlock_everything
        foreach (var (product, shown) in new[] { (0, "0111"), (4, "0011"), (5, "0101"), (3, "0000") })
        {
            string saves = System.IO.Path.GetTempFileName();
            Play.Launch(saves);
            InAppController.instance.CompletePurchase(InAppController.instance.NonConsumableProducts[product]);
            // A new run of the program.
            AdManager.LevelsUnlocked = AdManager.UpgradeUnlocked = 0;
            Play.Launch(saves);
            Play.Load("Store");
            // Every purchase also hides the NoAds offer: product 4 gives 0011, hiding the first
            // two buttons, and product 3 hides all four.
            Assert.Equal(shown, string.Concat(Offers.Select(o => GameObject.Find(o) ? "1" : "0")));
        }
    }
}
