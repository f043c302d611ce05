// Stand-in for the native web-view plug-in: there is no browser here. Loading a URL hands it to the
// callback's onLoadStart and onLoadFinish, and SetVisibility records whether the view shows.
using UnityEngine;

namespace Kogarasi.WebView
{
    public interface IWebViewCallback
    {
        void onLoadStart(string url);
        void onLoadFinish(string url);
        void onLoadFail(string url);
    }

    public class WebViewBehavior : MonoBehaviour
    {
        IWebViewCallback callback;
        public bool visibility { get; private set; }

        public void setCallback(IWebViewCallback callback) => this.callback = callback;

        public void LoadURL(string url)
        {
            Debug.Log("[webview] " + url);
            callback?.onLoadStart(url);
            callback?.onLoadFinish(url);
        }

        public void SetVisibility(bool visible)
        {
            visibility = visible;
            Debug.Log("[webview] " + (visible ? "shown" : "hidden"));
        }
    }
}
