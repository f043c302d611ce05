/*
 * Handles web view page loads by taking the text after the first '=' in the URL as a command:
 * "yes", "no" and "rateit" hide or leave the second web view and open links, while other values
 * longer than eight characters open a store page by that id.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
class WebViewCallbackTest2 :  Kogarasi.WebView.IWebViewCallback 
{
	
	public void onLoadStart(string url)
    {
        string lastPartofUrl = string.Empty;
        string[] arr = url.Split('=');
        if (arr.Length > 1)
        {
            // Only the second piece is used, so "a=b=c" yields "b".
            lastPartofUrl = arr[1];
        }
        if (lastPartofUrl == "yes")
        {
            // An exit link of one character or less is skipped.
            if (LoadXML.exitGame.Length > 1)
                Application.OpenURL(LoadXML.exitGame);
            WebViewTest.mee.quietme();
        }
        else if (lastPartofUrl == "no")
        {
            WebViewTest.mee.webview2.SetVisibility(false);
            WebViewTest.ismoreGamesShowing = false;
        }
        else if (lastPartofUrl == "rateit")
        {
            WebViewTest.mee.webview2.SetVisibility(false);
            WebViewTest.ismoreGamesShowing = false;            
            Application.OpenURL("market://details?id=com.calvivia.aeroplaneparking3d");
        }
        else if (lastPartofUrl.Length >8)
        {
            Application.OpenURL("market://details?id=" + lastPartofUrl);
        }
      
    }	
	
	/// <summary>
	/// Load finish and failure are ignored.
	/// </summary>
	public void onLoadFinish(string url)
	{
	}
	
	public void onLoadFail(string url)
	{
	}
}
