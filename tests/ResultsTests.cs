/*
 * Checks the three results scenes, levelcomplete, levelfail and Gamewin: the medal, points and
 * totals they show and save, the level they unlock, and where their buttons and ads lead. Finish
 * builds each case by launching, setting score, unlocked levels and the static level and time a
 * finished run leaves, then loading the scene and waiting for its buttons. The log is cleared just
 * before that load, so ad and share checks see only the results scene's entries.
 */
using UnityEngine;
using Xunit;

public class ResultsTests
{
    /// <summary>
    /// The ad test strips this prefix to get the action names in the order they ran.
    /// </summary>
    const string Action = "unity Run Action****************";
    const string Store = "[url] market://details?id=com.example.bombtransport3d";

    // A results screen as a finished run leaves it, with its buttons tweened in.
    static void Finish(string scene, int level, float seconds, int score = 0, int unlocked = 1, float wait = 2.5f)
    {
        // Statics such as the session flag, the more-games flag and the selected truck outlive a
        // launch, so each case resets them first.
        gameConfigs.resetAll();
        Prime31.FacebookAndroid.sessionValid = false;
        WebViewTest.ismoreGamesShowing = false;
        selectedBikeData.selectedbike = "truck1";
        Play.Launch();
        Play.Frames(3);
        PlayerPrefs.SetInt("Score", score);
        PlayerPrefs.SetInt("LevelsUnlocked", unlocked);
        JControlledCar.currentlevel = level;
        JControlledCar.timeseconds = seconds;
        Play.Log.Clear();
        Play.Load(scene);
        Play.Seconds(wait);
    }


    [Fact]
    public void LevelCompleteAfterLevel3In45sShowsSilverAndNextKeepsLevel4()
    {
        // Level 3 in 45 s is Silver, 200 points shown as both level score and time bonus: 1000 +
        // 200 + 200 = 1400, saved, and LevelsUnlocked becomes 3 + 1 = 4.
        Finish("levelcomplete", 3, 45, score: 1000);
        Assert.Equal(new[] { "Silver", "200", "200", "1400" },
            new[] { Play.Text("MedalNameText"), Play.Text("LevelScoreText"), Play.Text("TimeBonusText"), Play.Text("TotalScoreText") });
        Assert.Equal(1400, PlayerPrefs.GetInt("Score"));
        Assert.Equal(4, PlayerPrefs.GetInt("LevelsUnlocked"));
        Play.Tap("nextlevel");
        Play.Frames(2);
        Assert.Equal("levelselectionpage", Application.loadedLevelName);
        Assert.Equal("Level4", selectlevel.kklevelname);
    }

    [Fact]
    public void LevelFailRetryGoesThroughLoadingToLevelSelection()
    {
        Finish("levelfail", 4, 80);
        Play.Tap("replay");
        Play.Frames(2);
        Assert.Equal("Loading", Application.loadedLevelName);
        Play.Seconds(1.5f);
        Assert.Equal("levelselectionpage", Application.loadedLevelName);
    }

    [Fact]
    public void GameWinAfterLevel10AddsItsPointsAndOpensTheStoreOnce()
    {
        // Gamewin adds the points once: 1000 + 200 = 1200, and unlocks 11.
        Finish("Gamewin", 10, 45, score: 1000, unlocked: 10);
        Assert.Equal(1200, PlayerPrefs.GetInt("Score"));
        Assert.Equal(11, PlayerPrefs.GetInt("LevelsUnlocked"));
        Play.Tap("completetext");
        Play.Tap("completetext");
        // Count matches substrings, so a count of 1 shows the second tap did not open the store
        // again.
        Assert.Equal(1, Play.Count(Store));
        Assert.Equal("Gamewin", Application.loadedLevelName);
        Play.Tap("nextlevel");
        Play.Frames(2);
        Assert.Equal("levelselectionpage", Application.loadedLevelName);
    }

    [Fact]
    public void EachTimeBandGivesItsMedalAndPointsOnBothScreens()
    {
        var bands = new (float seconds, string medal, int points)[]
        {
            (5, "Gold", 500), (29, "Gold", 500), (30, "Silver", 200), (-45, "Silver", 200),
            (120, "Silver", 200), (121, "Bronze", 100), (600, "Bronze", 100),
        };
        foreach (var (seconds, medal, points) in bands)
        {
            Finish("levelcomplete", 2, seconds, score: 50, wait: 1.6f);
            // The expected total counts the points twice: with 50 saved and Silver it is 50 + 2 *
            // 200 = 450; seconds rides in the tuple so a failure names its case.
            Assert.Equal((seconds, medal, $"{points}", $"{points}", $"{50 + 2 * points}"),
                (seconds, Play.Text("MedalNameText"), Play.Text("LevelScoreText"), Play.Text("TimeBonusText"), Play.Text("TotalScoreText")));
            foreach (var m in new[] { "Gold", "Silver", "Bronze" })
                Assert.Equal(m == medal ? 0.6f : 2f, GameObject.Find("medal" + m.ToLower()).transform.position.x, 3);
            Finish("Gamewin", 10, seconds, score: 50, wait: 1.6f);
            Assert.Equal((seconds, 50 + points), (seconds, PlayerPrefs.GetInt("Score")));
            // Gamewin shows stars instead of medals, 3 for Gold, 2 for Silver, 1 for Bronze; the
            // matching star is at y 0.5 and the rest at y -1.
            int star = medal == "Gold" ? 3 : medal == "Silver" ? 2 : 1;
            for (int s = 1; s <= 3; s++)
                Assert.Equal(s == star ? 0.5f : -1f, GameObject.Find(s + "star").transform.position.y, 3);
        }
    }

    [Fact]
    public void LevelsUnlockedOnlyEverRises()
    {
        var cases = new (string scene, int level, int before, int after)[]
        {
            ("levelcomplete", 3, 2, 4), ("levelcomplete", 3, 7, 7), ("Gamewin", 10, 2, 11), ("Gamewin", 10, 12, 12),
        };
        foreach (var (scene, level, before, after) in cases)
        {
            // Only 6 frames pass, so the save must happen as the scene starts, not after the
            // buttons settle.
            Finish(scene, level, 45, unlocked: before, wait: 0.1f);
            Assert.Equal((scene, before, after), (scene, before, PlayerPrefs.GetInt("LevelsUnlocked")));
        }
    }

    [Fact]
    public void RetryReloadsTheFinishedLevelThroughLoading()
    {
        foreach (var (scene, level) in new[] { ("levelcomplete", 5), ("Gamewin", 10) })
        {
            Finish(scene, level, 45);
            Play.Tap("retry");
            Play.Frames(2);
            // Loading.levelName holds the capitalised "Level" plus the number, while the scene
            // open 90 frames later is the lower-case level name.
            Assert.Equal(("Loading", "Level" + level), (Application.loadedLevelName, Loading.levelName));
            Play.Seconds(1.5f);
            Assert.Equal("level" + level, Application.loadedLevelName);
        }
    }

    [Fact]
    public void HomeOnEachResultsScreenOpensTheBoxMenu()
    {
        foreach (var scene in new[] { "levelcomplete", "levelfail", "Gamewin" })
        {
            Finish(scene, 2, 45);
            Play.Tap("home");
            Play.Frames(2);
            Assert.Equal((scene, "controlspage"), (scene, Application.loadedLevelName));
        }
    }

    [Fact]
    public void ShareAndMoreGamesReachTheServices()
    {
        foreach (var (scene, share) in new[] { ("levelcomplete", "whatsapp"), ("levelfail", null), ("Gamewin", "fb") })
        {
            Finish(scene, 2, 45);
            if (share != null)
            {
                Play.Tap(share);
                Assert.True(Play.Logged("[facebook] login asked"), scene);
            }
            Play.Tap("mgames");
            Assert.True(WebViewTest.ismoreGamesShowing && Play.Logged("[webview]"), scene);
            Assert.Equal(scene, Application.loadedLevelName);
        }
    }

    [Fact]
    public void TheAdsRunOnceTheButtonsHaveSettled()
    {
        // Nothing is logged 0.1 s before each delay and the listed actions appear in order 0.1 s
        // after it: 2 s for levelcomplete, 1.8 s for levelfail.
        foreach (var (scene, delay, actions) in new[] { ("levelcomplete", 2f, new[] { "admob", "rate" }), ("levelfail", 1.8f, new[] { "admob", "promo" }) })
        {
            Finish(scene, 2, 45, wait: delay - 0.1f);
            Assert.DoesNotContain(Play.Log, l => l.StartsWith(Action));
            Play.Seconds(0.2f);
            Assert.Equal(actions, Play.Log.FindAll(l => l.StartsWith(Action)).ConvertAll(l => l.Substring(Action.Length)));
        }
    }
}
