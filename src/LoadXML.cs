/*
 * Loads the ad settings from the assembly's embedded settings.xml resource into static fields when
 * the component wakes. Actions gathers the action texts of each named page, and other classes read
 * the fields and page-name constants directly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// Reads the ad settings from settings.xml when the first scene wakes, before gameConfigs starts: the
/// ad ids, the AdMob timer and limit, the exit and promo links, and the actions of each page.
/// </summary>
public class LoadXML : MonoBehaviour
{
    public const string MENU_page = "menu";
    public const string INGAME_page = "ingame";
    public const string LEVELCOMPLETE_page = "levelcomplete";
    public const string LEVELFAIL_page = "levelfail";
    public const string ACTION_Admob = "admob";
    public const string ACTION_Chart = "chartboost";
    public const string ACTION_Rate = "rate";
    public const string ACTION_Promo = "promo";

    public static string ADMOB_ID;
    public static string CHARTBOOST_ID;
    public static string CHARTBOOST_ID2;
    public static float AdmobTimer;
    public static int AdmobMaxReq;
    public static string exitGame;
    public static string imgLinkTo;
    /// <summary>
    /// The lists start out empty so that anything reading them before Awake sees no actions; Awake
    /// then replaces each one.
    /// </summary>
    public static List<string> MENUfs = new List<string>();
    public static List<string> INGAMEfs = new List<string>();
    public static List<string> LEVELCOMPLETEfs = new List<string>();
    public static List<string> LEVELFAILfs = new List<string>();

    void Awake()
    {
        XElement settings = XDocument.Load(typeof(LoadXML).Assembly.GetManifestResourceStream("settings.xml")).Root;
        ADMOB_ID = (string)settings.Element("admobId");
        CHARTBOOST_ID = (string)settings.Element("chartboostId");
        CHARTBOOST_ID2 = (string)settings.Element("chartboostSignature");
        // Unlike the string casts, which give null for a missing element, these numeric casts
        // throw when the element is missing or its text is not a number.
        AdmobTimer = (float)settings.Element("admobTimer");
        AdmobMaxReq = (int)settings.Element("admobMaxReq");
        exitGame = (string)settings.Element("exitGame");
        imgLinkTo = (string)settings.Element("imgLinkTo");
        MENUfs = Actions(settings, MENU_page);
        INGAMEfs = Actions(settings, INGAME_page);
        LEVELCOMPLETEfs = Actions(settings, LEVELCOMPLETE_page);
        LEVELFAILfs = Actions(settings, LEVELFAIL_page);
    }

    static List<string> Actions(XElement settings, string page)
    {
        // Every page element whose name attribute matches contributes its action elements, in
        // document order. For example, <page
        // name="menu"><action>admob</action><action>rate</action></page> gives ["admob","rate"];
        // with no matching page the list is empty.
        return settings.Elements("page").Where(p => (string)p.Attribute("name") == page).Elements("action").Select(a => a.Value).ToList();
    }
}
