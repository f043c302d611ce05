// Stand-in for the native rate prompt plug-in: it logs the prompt. Its two events are raised by a test
// or the example to play the player's answer.
using System;
using UnityEngine;

public static class RateMe
{
    public static void askToRate(string appId, string title, string message, string rateButton, string remindButton, string cancelButton) =>
        Debug.Log("[rate] prompt: " + title + " " + message);

    public static void setRemindMeDelay(TimeSpan delay) { }
}

public static class RateMeListener
{
    public static event Action OnRateClickedEvent;
    public static event Action OnRemindMeClickedEvent;

    public static void raiseRateClicked() => OnRateClickedEvent?.Invoke();
    public static void raiseRemindMeClicked() => OnRemindMeClickedEvent?.Invoke();
}
