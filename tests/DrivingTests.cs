/*
 * Plays the truck game through its scenes with simulated touches, keys and frames and checks how
 * it behaves: the Start button appears only after every load is on the truck, the truck drives
 * through the triggers to the next scene, and steering, the gearbox, the camera views, the
 * countdown, blasts and the pause menu all act. Each test launches or starts a level through Play,
 * feeds input through HostInput and advances time with Play.Frames or Play.Seconds. It then reads
 * static flags of the game scripts, the GUI log and the loaded level name. That state is static
 * and outlives a scene, so some tests set flags such as mute.mute1 or
 * WebViewTest.ismoreGamesShowing before relying on them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class DrivingTests
{
    /// <summary>
    /// Throws if no active JControlledCar exists, since it takes the first element of the array
    /// found.
    /// </summary>
    static JControlledCar Car => UnityEngine.Object.FindObjectsOfType<JControlledCar>()[0];
    /// <summary>
    /// A GUI element counts as drawn when any GUI log line ends with a space and then its name, so
    /// only the last word of a line is matched.
    /// </summary>
    static bool Drawn(string name) => SceneHost.GuiLog.Any(l => l.EndsWith(" " + name));

    /// <summary>
    /// Presses on the named object's screen point and drags it straight up (positive dy) or down;
    /// in these tests -40 on "gearset" selects reverse and 40 returns to first gear.
    /// </summary>
    static void Swipe(string name, float dy)
    {
        var at = Play.At(name);
        HostInput.Drag(at, new Vector2(at.x, at.y + dy), 5);
    }

    // Keeps a touch on the pedal until the condition holds (at most max frames), then lets go.
    static void Drive(string pedal, Func<bool> until, int max = 600)
    {
        HostInput.Press(Play.At(pedal));
        // The condition is checked before each frame, so a condition that already holds costs no
        // frames.
        for (int i = 0; i < max && !until(); i++) Play.Frames(1);
        HostInput.Release();
        // One more frame lets the game see the release before the caller asserts.
        Play.Frames(1);
    }

    [Fact]
    public void StartShowsOnceEveryLoadIsLetGoOnTheTruckAndNotOnTheBase()
    {
        // The loads are Cube1 to CubeN, where N equals the level number: level 2 has two and level
        // 3 has three, and all but the last are placed directly.
        foreach (int level in new[] { 2, 3 })
        {
            Play.Launch();
            Play.Load("level" + level);
            Assert.False(Play.Shown("accelerator"));
            for (int cube = 1; cube < level; cube++)
            {
                Play.Drag("Cube" + cube, Play.At("truck"));
                Assert.False(Drawn("startBtn"));
            }
            // The last load: held over the truck, then let go on the base, then put on the truck.
            string last = "Cube" + level;
            HostInput.Press(Play.At(last));
            Play.Frames(1);
            HostInput.MoveTo(Play.At("truck"));
            Play.Frames(3);
            // Merely holding a load over the truck must not count as loading it.
            Assert.False(Drawn("startBtn"));
            HostInput.MoveTo(Play.At("base"));
            Play.Frames(3);
            HostInput.Release();
            Play.Frames(2);
            Assert.False(Drawn("startBtn"));
            Play.Drag(last, Play.At("truck"));
            Play.Frames(1);
            Assert.True(Drawn("startBtn"));
            Assert.False(Drawn("camsymbol"));

            // The Start button's centre.
            HostInput.Tap(new Vector2(Screen.width / 2 + Screen.width / 16, Screen.height - Screen.height / 5 - Screen.height / 16));
            // On an 800 by 600 screen, the tap above lands at (450, 443), because integer division
            // makes 600/16 equal 37.
            Assert.True(JControlledCar.started);
            Assert.True(Play.Shown("accelerator") && Play.Shown("pause") && Drawn("camsymbol"));
            Assert.False(Car.GetComponent<Rigidbody>().isKinematic);
        }
    }

    [Fact]
    public void AStartedTruckDrivesThroughTheTriggersToTheDestination()
    {
        // Each pair names a level and the scene its finished drive must load.
        foreach (var (level, scene) in new[] { (2, "levelcomplete"), (10, "Gamewin") })
        {
            Play.StartLevel(level);
            Drive("accelerator", () => moveCarNow.startnow1);
            // The loads stay behind in view once the truck has moved off.
            var cube = GameObject.Find("Cube1").transform.position;
            // The truck has moved off by now, so this drag aims at its new screen point, and the
            // asserted position shows that Cube1 was not moved.
            Play.Drag("Cube1", Play.At("truck"));
            Assert.True(cube == GameObject.Find("Cube1").transform.position);
            Drive("accelerator", () => moveCarNow.startnow4);
            Assert.True(moveCarNow.startnow2 && moveCarNow.startnow3);
            Assert.False(Play.Shown("trigger1") || Play.Shown("trigger4"));
            // Stops as soon as the scene changes, or after 600 frames, in which case the Equal
            // assert below reports the level as still loaded.
            Drive("accelerator", () => Application.loadedLevelName != "level" + level);
            Assert.Equal(scene, Application.loadedLevelName);
            Assert.DoesNotContain(Play.Log, l => l.StartsWith("[error]"));
        }
    }

    [Fact]
    public void TheWheelSteersTheFrontWheelsWhileHeldAndTurnsTheMovingTruck()
    {
        Play.StartLevel(2);
        // Forty frames of throttle give the truck forward speed; the physics turns a body in
        // proportion to that speed, so a standing truck would not turn.
        Drive("accelerator", () => false, 40);
        var body = Car.GetComponent<Rigidbody>();
        var way = body.velocity;
        var at = Play.At("steering");
        HostInput.Press(at);
        Play.Frames(1);
        HostInput.MoveTo(new Vector2(at.x + 64, at.y));
        Play.Frames(1);
        // The third argument is the number of decimal places, so 50 and -15 must match to two
        // places.
        Assert.Equal(50, steerworking.wheelAngle, 2);
        Assert.Equal(-15, Car.wheels[0].col.steerAngle, 2);
        Play.Frames(10);
        // Turned to the right of the way it went.
        Assert.True(Vector3.Dot(body.velocity, Vector3.Cross(Vector3.up, way)) > 0);
        HostInput.Release();
        Play.Frames(2);
        Assert.Equal(0, steerworking.wheelAngle);
        Assert.Equal(0, Car.wheels[0].col.steerAngle);
    }

    [Fact]
    public void TheGearboxShiftsByDirectionAndRpmAndTheKeysAct()
    {
        Play.StartLevel(2);
        var car = Car;
        // A started truck begins in first gear, and reverse counts as gear 0.
        Assert.Equal(1, car.CurrentGear);
        Swipe("gearset", -40);
        Drive("accelerator", () => false, 2);
        Assert.Equal(0, car.CurrentGear);
        Swipe("gearset", 40);
        Drive("accelerator", () => false, 1);
        Assert.Equal(1, car.CurrentGear);
        // Throttle is held until the gearbox shifts up by itself; it must land in second with the
        // rpm still above the downshift point.
        Drive("accelerator", () => car.CurrentGear > 1);
        Assert.Equal(2, car.CurrentGear);
        Assert.True(car.MotorRPM > car.shiftDownRPM);
        // Thirty frames of braking must bring it back down to first.
        Drive("brake", () => false, 30);
        Assert.Equal(1, car.CurrentGear);

        // After the g key, revving 500 past the upshift point must leave first gear unchanged,
        // while page up and page down then change the gear by one each.
        HostInput.Key("g");
        Play.Frames(1);
        Drive("accelerator", () => car.MotorRPM > car.shiftUpRPM + 500, 120);
        Assert.Equal(1, car.CurrentGear);
        HostInput.Key("page up");
        Play.Frames(1);
        Assert.Equal(2, car.CurrentGear);
        HostInput.Key("page down");
        Play.Frames(1);
        Assert.Equal(1, car.CurrentGear);
        // Each t press is expected to move the drive to the next of Front, All and Back, in that
        // order, starting from the level's initial drive.
        foreach (var drive in new[] { JWheelType.Front, JWheelType.All, JWheelType.Back })
        {
            HostInput.Key("t");
            Play.Frames(1);
            Assert.Equal(drive, car.wheelDrive);
        }
    }

    [Fact]
    public void TheCameraButtonCyclesTheViews()
    {
        Play.StartLevel(2);
        // The camera button's centre.
        var button = new Vector2(Screen.width / 90 + Screen.width / 16, Screen.height - Screen.height / 50 - Screen.height / 20);
        // On a 900 by 600 screen, the button is at (66, 558): 10 + 56 across and 600 - 12 - 30 up.
        // Three taps cycle the views 2, 3, 1, and only view 2 shows the driver and puts the main
        // camera at Driverposition.
        foreach (int view in new[] { 2, 3, 1 })
        {
            HostInput.Tap(button);
            Play.Frames(2);
            Assert.Equal(view, JControlledCar.camview);
            Assert.Equal(view == 2, Play.Shown("driver"));
            Assert.Equal(view == 2, Camera.main.transform.position == GameObject.Find("Driverposition").transform.position);
        }
    }

    [Fact]
    public void TheCountdownShowsTheTimeLeftAndFailsTheLevelAtZero()
    {
        Play.StartLevel(2);
        // The times add up: 55.2 s leaves 64.8 s, shown as 01:05, so a part second shows as a
        // whole one; 55 s more leaves 9.8 s, shown as 00:10.
        foreach (var (seconds, label) in new[] { (0f, "02:00"), (55.2f, "01:05"), (55f, "00:10") })
        {
            Play.Seconds(seconds);
            Assert.Contains(SceneHost.GuiLog, l => l.StartsWith("GUI label") && l.EndsWith($"\"{label}\""));
        }
        // 8 s more leaves 1.8 s, so the level stays; the next 2 s go past zero and load levelfail.
        Play.Seconds(8);
        Assert.Equal("level2", Application.loadedLevelName);
        Play.Seconds(2);
        Assert.Equal("levelfail", Application.loadedLevelName);
    }

    [Fact]
    public void AMineOrAnObstacleBlowsTheTruckApartInSlowMotion()
    {
        foreach (bool mine in new[] { true, false })
        {
            Play.StartLevel(2);
            // The mine is behind the truck: reverse into it. The obstacle is ahead, left of the road: steer into it.
            if (mine) Swipe("gearset", -40);
            else
            {
                Drive("accelerator", () => false, 40);
                Play.Drag("steering", Play.At("steering") - new Vector2(128, 0));
            }
            // Drives until the blast flag is set, in reverse for the mine and forward for the
            // obstacle.
            Drive("accelerator", () => Drag2.truckblast);
            var where = Car.transform.position;
            float blast = Time.time;
            Play.Frames(2);
            Assert.Equal(0.5f, Time.timeScale);
            Assert.False(Camera.main.GetComponent<newsmoothfollow>().enabled);
            Assert.Null(GameObject.Find("wheelFL").transform.parent);
            Assert.NotNull(GameObject.Find("truck").transform.parent);
            Assert.True(Play.Shown("blastsound") && !Play.Shown("accelerator"));
            Assert.Equal(mine, JControlledCar.landmite);
            if (mine)
            {
                for (int i = 0; i < 600 && Application.loadedLevelName == "level2"; i++) Play.Frames(1);
                Assert.Equal("levelfail", Application.loadedLevelName);
                // The failure scene must follow roughly 3 s of Time.time after the blast, and
                // normal time must be back.
                Assert.InRange(Time.time - blast, 2.9f, 3.2f);
                Assert.Equal(1f, Time.timeScale);
            }
            else
            {
                // It stays where it hit, and the level goes on.
                Play.Frames(300);
                Assert.Equal("level2", Application.loadedLevelName);
                Assert.True(where == Car.transform.position);
            }
        }
    }

    [Fact]
    public void PauseStopsTimeAndSoundUntilClosedAndItsButtonsLeave()
    {
        // Runs once with sound and once muted; closing the pause must restore the muted setting,
        // not full volume.
        foreach (bool muted in new[] { false, true })
        {
            mute.mute1 = muted;
            Play.StartLevel(2);
            Play.Tap("pause");
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(0f, AudioListener.volume);
            float paused = Time.time;
            Play.Frames(30);
            // With a time scale of 0, thirty frames must leave Time.time unchanged.
            Assert.Equal(paused, Time.time);
            Play.Tap("close");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(muted ? 0f : 1f, AudioListener.volume);
            Assert.False(Play.Shown("pausescreen"));
        }
        // Restores sound for the parts below and for later tests, since the flag is static.
        mute.mute1 = false;

        Play.StartLevel(2);
        Play.Tap("pause");
        Play.Tap("retry");
        Play.Frames(2);
        // Retry must reload level2, counted as its second load in the log, restore the time scale
        // and leave the car not started.
        Assert.Equal(2, Play.Log.Count(l => l == "[scene] level2"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(JControlledCar.started);

        // Cleared first because the flag is static, so an earlier run could have left it set.
        WebViewTest.ismoreGamesShowing = false;
        Play.StartLevel(2);
        Play.Tap("pause");
        Play.Tap("mgames");
        Assert.True(WebViewTest.ismoreGamesShowing);
        Play.Tap("home");
        Play.Frames(2);
        Assert.Equal("Menu", Application.loadedLevelName);
        // Going home from a pause must bring the volume back to full.
        Assert.Equal(1f, AudioListener.volume);
    }
}
