/*
 * Checks the launch path: the splash writes default saves and moves on to the Menu scene, a second
 * launch on the same saves file keeps earlier progress, and the splash text cycles its dots.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void SplashWritesTheDefaultSavesThenOpensTheMenu()
    {
        // With no file passed, Launch uses a fresh temporary saves file, so each default read
        // below comes from the splash and not from an earlier test.
        Play.Launch();
        Play.Frames(3);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.Equal(0, PlayerPrefs.GetInt("Score"));
        Assert.Equal("false", PlayerPrefs.GetString("NoAds"));
        foreach (var key in new[] { "bike1data", "bike2data", "bike3data", "bike4data", "gplus", "facebookshared" })
            Assert.Equal("false", PlayerPrefs.GetString(key));
        Assert.Equal("somegame", PlayerPrefs.GetString("newgamename"));
        Assert.True(Play.Logged("[admob] init") && Play.Logged("[chartboost] init") && Play.Logged("[facebook] init"));
        Assert.DoesNotContain(Play.Log, l => l.StartsWith("[error]"));
    }

    [Fact]
    public void ASecondLaunchKeepsTheSavedProgress()
    {
        string saves = Path.GetTempFileName();
        // Both launches share one file, so the values set between them must survive the second
        // splash rather than be reset to the defaults.
        Play.Launch(saves);
        PlayerPrefs.SetInt("LevelsUnlocked", 4);
        PlayerPrefs.SetInt("Score", 700);
        Play.Launch(saves);
        Play.Frames(3);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal(4, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.Equal(700, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void TheSplashDotsGrowToTenCharactersThenStartAgain()
    {
        Play.Start();
        var wheel = new GameObject("loadingwheel");
        wheel.SetActive(false);
        var splash = wheel.AddComponent<BribeviaLoading>();
        splash.timuzlogo = new GameObject("logo");
        splash.plystore = new GameObject("storebadge");
        splash.loadingTxt = new GameObject("text").AddComponent<TextMesh>();
        // Fields are filled while the object is inactive, so the component's startup sees them
        // once it is activated, and the first text is set with no frame run.
        wheel.SetActive(true);
        Assert.Equal("Loading.", splash.loadingTxt.text);
        // Seconds runs (int)(seconds * 60) frames: 1.05 gives 63 frames and each 0.5 gives 30.
        Play.Seconds(1.05f);
        Assert.Equal("Loading..", splash.loadingTxt.text);
        Play.Seconds(0.5f);
        Assert.Equal("Loading...", splash.loadingTxt.text);
        Play.Seconds(0.5f);
        Assert.Equal("Loading.", splash.loadingTxt.text);
    }
}
