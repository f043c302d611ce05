/*
 * Adds a web view when the component wakes, and its static mee gives the other code access to it.
 * myStart shows the more-games page and sets ismoreGamesShowing, while myStart2 shows the exit
 * page without setting that flag. hidWebView hides the view and clears the flag.
 */
using Kogarasi.WebView;
using UnityEngine;

/// <summary>
/// The more-games and exit pages, shown in the web view. The pages' links reach WebViewCallbackTest2.
/// </summary>
public class WebViewTest : MonoBehaviour
{
    public static WebViewTest mee;
    public static bool ismoreGamesShowing;
    public WebViewBehavior webview2;
    public string moreGamesPage = "http://bribevia.example/mg/moregames.html";
    public string exitPage = "http://bribevia.example/mg/exit.html";

    void Awake()
    {
        mee = this;
        // The view is created here so that it exists before any myStart or myStart2 call loads a
        // page into it.
        webview2 = gameObject.AddComponent<WebViewBehavior>();
        webview2.setCallback(new WebViewCallbackTest2());
    }

    public void myStart()
    {
        webview2.LoadURL(moreGamesPage);
        webview2.SetVisibility(true);
        ismoreGamesShowing = true;
    }

    public void myStart2()
    {
        webview2.LoadURL(exitPage);
        webview2.SetVisibility(true);
    }

    public void hidWebView()
    {
        webview2.SetVisibility(false);
        ismoreGamesShowing = false;
    }

    public void quietme()
    {
        Application.Quit();
    }
}
