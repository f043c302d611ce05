// Stand-ins for the Facebook, AdMob and Chartboost plug-ins (ad and sign-in services). They log what they
// are asked, never sign in or show a real ad, and expose their events: a test or the example raises them
// to play the service's answer.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public enum FacebookSessionDefaultAudience { None, OnlyMe, Friends, Everyone }

    public class P31Error { public string message; }

    public static class Utils
    {
        public static void logObject(object value) => Debug.Log("[facebook] " + value);
    }

    public static class FacebookAndroid
    {
        internal static bool sessionValid;
        internal static readonly List<object> permissions = new List<object>();

        public static void init(bool printDebug) => Debug.Log("[facebook] init");
        public static bool isSessionValid() => sessionValid;
        public static List<object> getSessionPermissions() => permissions;
        public static void loginWithReadPermissions(string[] asked) => Debug.Log("[facebook] login asked: " + string.Join(",", asked));
        public static void reauthorizeWithPublishPermissions(string[] asked, FacebookSessionDefaultAudience audience) => Debug.Log("[facebook] permission asked: " + string.Join(",", asked));
    }

    public static class FacebookManager
    {
        public static event Action sessionOpenedEvent;
        public static event Action reauthorizationSucceededEvent;
        public static event Action<Dictionary<string, object>> shareDialogSucceededEvent;
        public static event Action<P31Error> shareDialogFailedEvent;

        // The service's answers: a session opened, publishing allowed, a post done or failed.
        public static void raiseSessionOpened() { FacebookAndroid.sessionValid = true; sessionOpenedEvent?.Invoke(); }
        public static void raiseReauthorizationSucceeded() { FacebookAndroid.permissions.Add("publish_actions"); reauthorizationSucceededEvent?.Invoke(); }
        public static void raiseShareDialogSucceeded(Dictionary<string, object> result) => shareDialogSucceededEvent?.Invoke(result);
        public static void raiseShareDialogFailed(P31Error error) => shareDialogFailedEvent?.Invoke(error);
    }

    public class Facebook
    {
        public static readonly Facebook instance = new Facebook();

        /// <summary>
        /// The completion handler is never called here, unlike the plug-in, which reports the
        /// post's result or error through it.
        /// </summary>
        public void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption, Action<string, object> completionHandler) =>
            Debug.Log("[facebook] post asked: " + message + " " + link);

        /// <summary>
        /// The completion handler is never called here either, unlike the plug-in.
        /// </summary>
        public void postImage(byte[] image, string message, Action<string, object> completionHandler) =>
            Debug.Log("[facebook] image post asked: " + image.Length + " bytes, " + message);
    }
}

public static class AdMobAndroid
{
    public static void init(string publisherId) => Debug.Log("[admob] init " + publisherId);
    public static void requestInterstital(string unitId) => Debug.Log("[admob] interstitial requested");
    public static void displayInterstital() => Debug.Log("[admob] interstitial shown");
}

public static class AdMobAndroidManager
{
    public static event Action<string> failedToReceiveAdEvent;
    public static event Action interstitialDismissingScreenEvent;

    public static void raiseFailedToReceiveAd(string error) => failedToReceiveAdEvent?.Invoke(error);
    public static void raiseInterstitialDismissingScreen() => interstitialDismissingScreenEvent?.Invoke();
}

public static class ChartboostAndroid
{
    public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession) => Debug.Log("[chartboost] init " + appId);
    public static void cacheInterstitial(string location) => Debug.Log("[chartboost] interstitial cached: " + location);
    public static void showInterstitial(string location) => Debug.Log("[chartboost] interstitial shown: " + location);
}

public static class ChartboostAndroidManager
{
    public static event Action<string> didCacheInterstitialEvent;
    public static event Action<string> didFinishInterstitialEvent;

    public static void raiseDidCacheInterstitial(string location) => didCacheInterstitialEvent?.Invoke(location);
    public static void raiseDidFinishInterstitial(string location) => didFinishInterstitialEvent?.Invoke(location);
}
