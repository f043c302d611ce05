/*
 * Checks level selection and truck selection: which levels and trucks open for a given
 * LevelsUnlocked, that an open pick goes through Loading while the level stays in
 * selectlevel.kklevelname and the truck in selectedBikeData.selectedbike, buying a truck with
 * coins, the truck store page and the unpaid unlock-all offers. TruckScreen sets the saves and
 * clears the static truck choice before loading the truck scene, and most tests end by asserting
 * that no error lines were logged.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionTests
{
    /// <summary>
    /// The log holds everything since the last launch, because Play.Start clears it.
    /// </summary>
    static void NoErrors() => Assert.DoesNotContain(Play.Log, l => l.StartsWith("[error]"));

    static void TruckScreen(int levelsUnlocked, int score = 0)
    {
        Play.Launch();
        PlayerPrefs.SetInt("LevelsUnlocked", levelsUnlocked);
        PlayerPrefs.SetInt("Score", score);
        // Clearing the static choice lets a later null check show that a locked truck's tap picked
        // nothing.
        selectedBikeData.selectedbike = null;
        selectedBikeData.cameFromLevelCompeter = false;
        Play.Load("TruckSelection");
    }

    [Fact]
    public void AnOpenLevelGoesThroughLoadingToTheTruckScreenWithTheLevelKept()
    {
        Play.Launch();
        PlayerPrefs.SetInt("LevelsUnlocked", 3);
        selectlevel.kklevelname = null;
        Play.Load("levelselectionpage");
        Play.Tap("level3");
        Assert.Equal("Loading", Application.loadedLevelName);
        Play.Seconds(1.5f);
        Assert.Equal("TruckSelection", Application.loadedLevelName);
        Assert.Equal("level3", selectlevel.kklevelname);
        NoErrors();
    }

    [Fact]
    public void Truck1LoadsTheKeptLevelThroughLoadingWithTruck1()
    {
        TruckScreen(1, 750);
        // Set after the screen loads, yet the tap still takes level2 from it; 90 frames later the
        // level is open with a truck1 clone in it.
        selectlevel.kklevelname = "level2";
        Assert.Equal("750", Play.Text("TotalCoinsText"));
        Play.Tap("truck1");
        Assert.Equal("truck1", selectedBikeData.selectedbike);
        Assert.Equal("Loading", Application.loadedLevelName);
        Play.Seconds(1.5f);
        Assert.Equal("level2", Application.loadedLevelName);
        Assert.True(Play.Shown("truck1(Clone)"));
        NoErrors();
    }

    [Fact]
    public void LevelNOpensOnlyWithLevelsUnlockedAtLeastNAndItsLockIsHidden()
    {
        foreach (int unlocked in new[] { 1, 4, 10 })
        {
            Play.Launch();
            PlayerPrefs.SetInt("LevelsUnlocked", unlocked);
            Play.Load("levelselectionpage");
            // Only levels 2 to 10 have locks, and lock N shows exactly when N > unlocked; with 4
            // unlocked, locks 5 to 10 show.
            for (int level = 2; level <= 10; level++) Assert.Equal(level > unlocked, Play.Shown("lock" + level));
            for (int level = unlocked + 1; level <= 10; level++)
            {
                Play.Tap("level" + level);
                Assert.Equal("levelselectionpage", Application.loadedLevelName);
            }
            for (int level = 1; level <= unlocked; level++)
            {
                // Reloaded before each tap because an open level switches the scene to Loading.
                Play.Load("levelselectionpage");
                Play.Tap("level" + level);
                Assert.Equal("Loading", Application.loadedLevelName);
                Assert.Equal("level" + level, selectlevel.kklevelname);
            }
        }
        Play.Load("levelselectionpage");
        Play.Seconds(1.6f);
        Play.Tap("home");
        Assert.Equal("controlspage", Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void TrucksTwoToFiveArePickedAndUnlockedOnlyAboveTheirLevelThresholds()
    {
        // Each tuple is truck, threshold and saved key; a truck opens only when LevelsUnlocked
        // exceeds its threshold, so truck3 opens at 4 but not at 3, and truck2 has no key here and
        // so no lock check.
        var trucks = new[] { (2, 2, (string)null), (3, 3, "bike2data"), (4, 5, "bike3data"), (5, 7, "bike4data") };
        foreach (var (truck, threshold, key) in trucks)
            foreach (int levels in new[] { threshold, threshold + 1 })
            {
                TruckScreen(levels);
                selectlevel.kklevelname = "level1";
                bool open = levels > threshold;
                if (key != null)
                {
                    // Launch wrote false, so a true here shows the truck screen itself sets the
                    // key from LevelsUnlocked.
                    Assert.Equal(open ? "true" : "false", PlayerPrefs.GetString(key));
                    Assert.Equal(!open, Play.Shown("truck" + truck + "lock"));
                }
                Play.Tap("truck" + truck);
                Assert.Equal(open ? "Loading" : "TruckSelection", Application.loadedLevelName);
                Assert.Equal(open ? "truck" + truck : null, selectedBikeData.selectedbike);
            }
        NoErrors();
    }

    [Fact]
    public void BuyingTruck2TakesItsPriceOnlyWhenTheCoinsReach()
    {
        // LevelsUnlocked 4 hides truck3's lock at Start, before the buy looks the locks up again.
        TruckScreen(4, 1999);
        Play.Tap("nxt");
        Assert.Equal(1, SelectCar.clickCount);
        GameObject.Find("TruckSelection").GetComponent<SelectCar>().ShowBuybtns();
        Assert.Equal("2000", Play.Text("TruckPriceText"));
        Assert.True(Play.Shown("LockImg2") && Play.Shown("BuyBtn"));

        // 1999 coins is one short of the 2000 price, so score, key and lock stay as they were.
        Play.Tap("BuyBtn");
        Assert.Equal(1999, PlayerPrefs.GetInt("Score"));
        Assert.Equal("false", PlayerPrefs.GetString("bike1data"));
        Assert.True(Play.Shown("truck2lock"));

        PlayerPrefs.SetInt("Score", 2000);
        // At exactly 2000 the buy goes through: 2000 - 2000 = 0 shown as 0, the key turns true,
        // the lock, lock image and buy button all hide, and the scene stays.
        Play.Tap("BuyBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("Score"));
        Assert.Equal("0", Play.Text("TotalCoinsText"));
        Assert.Equal("true", PlayerPrefs.GetString("bike1data"));
        Assert.False(Play.Shown("truck2lock") || Play.Shown("LockImg2") || Play.Shown("BuyBtn"));
        Assert.Equal("TruckSelection", Application.loadedLevelName);

        // With the row moved off x 0, Next steps up to the last truck, index 4, and no further.
        GameObject.Find("Bikes").transform.position = new Vector3(-1, 0, 0);
        // Five taps from 1 would pass 4, so the count of 4 shows Next stops at the end.
        for (int i = 0; i < 5; i++) Play.Tap("nxt");
        Assert.Equal(4, SelectCar.clickCount);
        NoErrors();
    }

    [Fact]
    public void TheStorePageOpensAndClosesOppositeTheUnlockAllButton()
    {
        TruckScreen(1);
        Play.Tap("StoreBtn");
        Assert.True(Play.Shown("TruckStore"));
        Assert.False(Play.Shown("UnlockAllTrucksBtn"));
        Play.Tap("StoreBackBtn");
        Assert.False(Play.Shown("TruckStore"));
        Assert.True(Play.Shown("UnlockAllTrucksBtn"));
        Assert.Equal("TruckSelection", Application.loadedLevelName);
    }

    [Fact]
    public void UnlockAllAsksBillingAndUnlocksNothingUnpaid()
    {
        Play.Launch();
        Play.Load("levelselectionpage");
        // With billing answering unpaid, the tap stays on the screen, LevelsUnlocked stays 1 and
        // lock2 stays shown.
        Play.Tap("UnlockAllLevelsBtn");
        Assert.True(Play.Logged("[billing] unlock_all_levels: not paid"));
        Assert.Equal("levelselectionpage", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.True(Play.Shown("lock2"));

        Play.Load("TruckSelection");
        // Same for trucks: every truck key stays false and the first and last truck locks stay
        // shown.
        Play.Tap("UnlockAllTrucksBtn");
        Assert.True(Play.Logged("[billing] unlock_all_trucks: not paid"));
        foreach (var key in new[] { "bike1data", "bike2data", "bike3data", "bike4data" }) Assert.Equal("false", PlayerPrefs.GetString(key));
        Assert.True(Play.Shown("truck2lock") && Play.Shown("truck5lock"));
        NoErrors();
    }
}
