// Scene stand-ins for the levels, the truck prefabs and the results screens (see Scenes.cs).
// A level is a straight road: Destination ahead of Playerpos (the truck drives towards -z), the landmine
// behind it, the loads on the base beside it at the same depth from the camera, and an obstacle aside.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static GameObject Truck(string name)
    {
        var truck = new GameObject(name);
        var body = truck.AddComponent<Rigidbody>();
        body.mass = 1000;
        body.isKinematic = true;
        var bed = truck.AddComponent<BoxCollider>();
        bed.isTrigger = true;
        bed.center = new Vector3(0, 1.5f, 0);
        bed.size = new Vector3(2.4f, 2.4f, 5.8f);
        Box("truck", new Vector3(0, 1, 0), new Vector3(2.5f, 2, 6), truck.transform);
        Make("Driverposition", new Vector3(0.5f, 2.2f, -1.5f), truck.transform);
        Box("COLLIDER", new Vector3(0, 1, -3.2f), new Vector3(1, 1, 0.4f), truck.transform);
        var car = truck.AddComponent<JControlledCar>();
        car.camsymbol = Art("camsymbol");
        car.startBtn = Art("startBtn");
        string[] wheels = { "wheelFL", "wheelFR", "wheelRL", "wheelRR" };
        car.wheels = new WheelData[4];
        for (int i = 0; i < 4; i++)
        {
            var at = new Vector3(i % 2 == 0 ? -1.2f : 1.2f, 0.5f, i < 2 ? -2 : 2);
            car.wheels[i] = new WheelData { col = Make(wheels[i], at, truck.transform).AddComponent<WheelCollider>(), front = i < 2 };
        }
        return truck;
    }

    static void Level(int level)
    {
        Make("Playerpos", Vector3.zero);
        var camera = MainCamera(new Vector3(-20, 8, 8), new Vector3(0, 2, 8));
        camera.gameObject.AddComponent<newsmoothfollow>().relCameraPos = new Vector3(-20, 8, 8);
        Gui("timerpatch", 0.45f, 0.9f);
        Gui("driver", 0, 0, 1280, 720);
        Gui("pause", 0.92f, 0.85f, 64, 64);
        var pause = Gui("pausescreen", 0.2f, 0.2f, 640, 360);
        pause.AddComponent<pausescreen>();
        foreach (var name in new[] { "retry", "mgames", "home", "close" }) Gui(name, 0.2f, 0.2f, 128, 64, pause.transform);
        foreach (var name in new[] { "blastsound", "standby", "Light", "Blast Prefab", "myText" }) Make(name, Vector3.zero);
        if (level == 1) Gui("helpPop", 0.3f, 0.6f);

        var controls = Make("controls", Vector3.zero);
        var pedals = controls.AddComponent<multitouch>();
        pedals.accelerator = Gui("accelerator", 0.85f, 0.05f, 128, 128, controls.transform).GetComponent<GUITexture>();
        pedals.brake = Gui("brake", 0.72f, 0.05f, 128, 128, controls.transform).GetComponent<GUITexture>();
        Gui("steering", 0.03f, 0.05f, 256, 256, controls.transform).AddComponent<steerworking>();
        var gearset = Gui("gearset", 0.55f, 0.05f, 160, 213, controls.transform);
        var gears = gearset.AddComponent<changetexture>();
        gears.gearset = gearset.GetComponent<GUITexture>();
        gears.gear = Make("gear", new Vector3(0.55f, 0.05f, 2), controls.transform);

        Box("base", new Vector3(0, 0, 14), new Vector3(3, 0.5f, 5));
        Box("platform", new Vector3(0, -0.6f, -25), new Vector3(8, 0.4f, 60));
        for (int i = 1; i <= System.Math.Min(level, 3); i++)
        {
            var cube = Box("Cube" + i, new Vector3(0, 0.7f, 11 + i * 1.5f), Vector3.one);
            cube.AddComponent<Rigidbody>().isKinematic = true;
            cube.AddComponent<Drag2>();
        }
        Box("Destination", new Vector3(0, 1, -60), new Vector3(8, 4, 2));
        Box("obstacle", new Vector3(12, 1, -30), new Vector3(2, 2, 2));
        for (int i = 1; i <= 4; i++)
        {
            var trigger = Box("trigger" + i, new Vector3(0, 1, -12 * i), new Vector3(8, 4, 1));
            trigger.GetComponent<BoxCollider>().isTrigger = true;
            trigger.AddComponent<moveCarNow>();
        }
        var mine = Box("landminef", new Vector3(0, 0.3f, 22), new Vector3(2, 0.6f, 2));
        mine.AddComponent<Renderer>();
        Make("minecap", new Vector3(0, 0.6f, 22), mine.transform).AddComponent<Renderer>();
        var blast = Make("blasteffect", Vector3.zero);
        blast.AddComponent<ParticleSystem>();
        blast.SetActive(false);
        mine.AddComponent<Landmite>().blastEffect = blast.transform;
    }

    static void LevelComplete()
    {
        var screen = new GameObject("levelcomplete").AddComponent<Levelcomplete>();
        screen.GsignedIn = Art("GsignedIn");
        Gui("BG", 0, 0, 1280, 720);
        foreach (var name in new[] { "levelcompleteboard", "nextlevel", "home", "mgames", "retry", "innerbox", "lBorad", "google", "Achievements", "medalbronze", "medalsilver", "medalgold" })
            Gui(name, 0.5f, -1);
        Wire(Gui("fb", 0.5f, -1), screen.FbSHareClicked);
        screen.whatsapp = Gui("whatsapp", -1, 0.4f).GetComponent<GUITexture>();
        screen.MedalNameText = Label("MedalNameText");
        screen.LevelScoreText = Label("LevelScoreText");
        screen.TimeBonusText = Label("TimeBonusText");
        screen.TotalScoreText = Label("TotalScoreText");
    }

    static void LevelFail()
    {
        new GameObject("levelfail").AddComponent<levelfail>();
        Gui("BG", 0, 0, 1280, 720);
        foreach (var name in new[] { "completetext", "home", "replay", "mgames", "innerbox", "crashboard", "leveltext" }) Gui(name, 0.5f, -1);
    }

    static void GameWin()
    {
        new GameObject("Gamewin").AddComponent<gameWin>().GsignedIn = Art("GsignedIn");
        Gui("BG", 0, 0, 1280, 720);
        foreach (var name in new[] { "completetext", "title", "home", "mgames", "retry", "winboard", "fb", "innerbox", "leveltext", "lBorad", "google", "Achievements", "1star", "2star", "3star" })
            Gui(name, 0.5f, -1);
        Gui("nextlevel", 0.84f, -1);
    }
}
