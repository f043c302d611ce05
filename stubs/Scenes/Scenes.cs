// Scene stand-ins: the engine's scenes and prefabs are not part of the scripts, so each is built here with
// the least objects, by the names the scripts look up, and the inspector fields set. Art is a blank
// placeholder. A GUITexture's position is in viewport units and its authored inset in pixels.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void Register()
    {
        foreach (var name in new[] { "Up", "Down", "startBtn" }) SceneHost.RegisterAsset(Art(name));
        SceneHost.RegisterAsset(new Font { name = "ALLSTAR4_2" });
        for (int i = 1; i <= 5; i++)
        {
            string truck = "truck" + i;
            SceneHost.RegisterPrefab(truck, () => Truck(truck));
        }
        SceneHost.RegisterPrefab("PromoSet", () => Wire(Gui("PromoSet", 0.3f, 0.5f, 512, 256), gameConfigs.promoUs));
        SceneHost.Register("splash", Splash);
        SceneHost.Register("Menu", Menu);
        SceneHost.Register("controlspage", ControlsPage);
        SceneHost.Register("settingsnew", SettingsNew);
        SceneHost.Register("Store", Store);
        SceneHost.Register("Loading", LoadingPage);
        SceneHost.Register("levelselectionpage", LevelSelectionPage);
        SceneHost.Register("TruckSelection", TruckSelection);
        for (int i = 1; i <= 10; i++)
        {
            int level = i;
            SceneHost.Register("level" + level, () => Level(level));
        }
        SceneHost.Register("levelcomplete", LevelComplete);
        SceneHost.Register("levelfail", LevelFail);
        SceneHost.Register("Gamewin", GameWin);
    }

    static Texture2D Art(string name) => new Texture2D(4, 4) { name = name };

    static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = position;
        return go;
    }

    static GameObject Gui(string name, float x, float y, float width = 128, float height = 64, Transform parent = null)
    {
        var go = Make(name, new Vector3(x, y, 1), parent);
        var gui = go.AddComponent<GUITexture>();
        gui.texture = Art(name);
        gui.pixelInset = new Rect(0, 0, width, height);
        return go;
    }

    static GameObject Box(string name, Vector3 position, Vector3 size, Transform parent = null)
    {
        var go = Make(name, position, parent);
        go.AddComponent<BoxCollider>().size = size;
        return go;
    }

    static GameObject Wire(GameObject go, System.Action onClick)
    {
        go.AddComponent<Button>().onClick = onClick;
        return go;
    }

    static GameObject Label(string name, Transform parent = null)
    {
        var go = Make(name, Vector3.zero, parent);
        go.AddComponent<Text>();
        return go;
    }

    static Camera MainCamera(Vector3 position, Vector3 lookAt)
    {
        var go = Make("Main Camera", position);
        go.transform.rotation = Quaternion.LookRotation(lookAt - position, Vector3.up);
        return go.AddComponent<Camera>();
    }

    // The persistent services, and the logo and dots of the loading splash.
    static void Splash()
    {
        var services = new GameObject("gameConfigs");
        services.AddComponent<LoadXML>();
        services.AddComponent<gameConfigs>();
        var ads = services.AddComponent<AdManager>();
        ads.VideoRewardType = AdManager.RewardType.Coins;
        ads.VideoRewardCoins = 50;
        services.AddComponent<WebViewTest>();
        services.AddComponent<CallbacksController>();
        services.AddComponent<InAppController>();
        services.AddComponent<CoinsAddedPopUp>();
        var splash = new GameObject("loadingwheel").AddComponent<BribeviaLoading>();
        splash.timuzlogo = Gui("logo", 0.35f, 0.5f, 384, 192);
        splash.plystore = Gui("storebadge", 0.4f, 0.15f, 256, 96);
        splash.loadingTxt = new GameObject("loadingtext").AddComponent<TextMesh>();
    }

    static void Menu()
    {
        MainCamera(new Vector3(1, 11, -10), new Vector3(1, 9, 7));
        new GameObject("menu").AddComponent<menu>().GsignedIn = Art("GsignedIn");
        Make("newtitle", new Vector3(-1.1f, 30, 7.6f));
        Make("newchar", new Vector3(20, 6.45f, 4.2f));
        Box("newStart", new Vector3(1, -10, 7), new Vector3(4, 2, 1));
        foreach (var name in new[] { "SettingsBtn", "rateUs", "storebtn", "lBoard", "Achivements", "mgames", "Google" }) Gui(name, 0.5f, -1);
    }

    static void ControlsPage()
    {
        MainCamera(new Vector3(0, 20, -12), new Vector3(1, 20, 5));
        new GameObject("controlspage").AddComponent<controlspage>().GsignedIn = Art("GsignedIn");
        foreach (var name in new[] { "BoxLevels", "BoxShop", "BoxSettings", "BoxMG", "BoxHome" }) Box(name, Vector3.zero, new Vector3(3, 3, 3));
        foreach (var name in new[] { "planegoogle", "planefb", "planeleaderboard", "planeachivements" }) Box(name, Vector3.zero, new Vector3(2, 1, 0.1f));
        Gui("signingoogle", 1.5f, 0.4f, 200, 100);
    }

    static void SettingsNew()
    {
        new GameObject("settingsnew").AddComponent<settingsnew>();
        Gui("BG", 0, 0, 1280, 720);
        foreach (var name in new[] { "title", "home", "fb", "mgames", "gplus" }) Gui(name, 0.5f, -2);
        Gui("mute", 0.42f, -2, 128, 128).AddComponent<mute>();
    }

    // The offers are UI buttons wired to AdManager.BuyItem with the offer's product index.
    static void Store()
    {
        var page = new GameObject("StorePage").AddComponent<StorePage>();
        GameObject Offer(string name, float x, int product) => Wire(Gui(name, x, 0.4f, 256, 128), () => AdManager.instance.BuyItem(product));
        page.NoAdsBtn = Offer("NoAdsBtn", 0.02f, 0);
        page.UnlockAllLevelsBtn = Offer("UnlockAllLevelsBtn", 0.27f, 1);
        page.UnlockAllTrucksBtn = Offer("UnlockAllTrucksBtn", 0.52f, 2);
        page.UnlockAllBtn = Offer("UnlockAllBtn", 0.77f, 3);
    }

    static void LoadingPage()
    {
        new GameObject("Loading").AddComponent<Loading>().wheelTexture = Art("wheel");
        Gui("loading", 0.4f, 0.2f);
    }

    static void LevelSelectionPage()
    {
        MainCamera(new Vector3(0, 0, -15), Vector3.zero);
        var select = new GameObject("LevelSelection").AddComponent<selectlevel>();
        select.Bikes = new GameObject("Bikes");
        select.UnlockAllLEvelsBtn = Wire(Gui("UnlockAllLevelsBtn", 0.8f, 0.05f, 200, 80), select.UnlockAllLevelsBtnClicked);
        for (int i = 1; i <= 10; i++)
        {
            var at = new Vector3(-8 + (i - 1) % 5 * 4, 2 - (i - 1) / 5 * 4, 0);
            Box("level" + i, at, new Vector3(3, 3, 1));
            if (i > 1) Gui("lock" + i, 0.5f + at.x / 31, 0.5f + at.y / 17.3f, 48, 48);
        }
        Gui("home", 0, 0);
        Gui("title", 0, 0, 512, 96);
    }

    static void TruckSelection()
    {
        MainCamera(new Vector3(0, 0, -10), Vector3.zero);
        var screen = new GameObject("TruckSelection");
        var data = screen.AddComponent<selectedBikeData>();
        var bikes = new GameObject("Bikes");
        screen.AddComponent<SelectCar>().Bikes = bikes;
        for (int i = 1; i <= 5; i++) Box("truck" + i, new Vector3(-8 + (i - 1) * 4, 0, 5), new Vector3(3, 2, 2), bikes.transform);
        Box("nxt", new Vector3(2, -1.2f, -6.5f), new Vector3(0.5f, 0.5f, 0.1f));
        Box("prev", new Vector3(-2, -1.2f, -6.5f), new Vector3(0.5f, 0.5f, 0.1f));
        for (int i = 2; i <= 5; i++) Gui("truck" + i + "lock", 0.1f + (i - 1) * 0.18f, 0.6f);
        Gui("home", 0, 0);
        Gui("mgames", 0.9f, 0);
        Gui("title", 0, 0, 512, 96);
        Make("basecircle", new Vector3(0, -1, 5));
        data.TotalCoinsText = Label("TotalCoinsText");
        data.TruckPriceText = Label("TruckPriceText");
        data.TruckPrice = new[] { 0, 2000, 4000, 6000, 8000 };
        data.BuyBtn = Wire(Gui("BuyBtn", 0.45f, 0.1f), data.BuyBtnClicked);
        data.LockImg2 = Gui("LockImg2", 0.45f, 0.3f);
        data.LockImg3 = Gui("LockImg3", 0.45f, 0.3f);
        data.LockImg4 = Gui("LockImg4", 0.45f, 0.3f);
        data.LockImg5 = Gui("LockImg5", 0.45f, 0.3f);
        Wire(Gui("StoreBtn", 0.8f, 0.85f), data.StoreBtnCLicked);
        data.StorePage = Gui("TruckStore", 0.2f, 0.2f, 768, 432);
        Wire(Gui("StoreBackBtn", 0.2f, 0.2f, 64, 64, data.StorePage.transform), data.Store_BackBtnClicked);
        data.StorePage.SetActive(false);
        data.UnlockAllTrucksBtn = Wire(Gui("UnlockAllTrucksBtn", 0.75f, 0.05f, 200, 80), data.UnlockAllTrucksBtnClicked);
    }
}
