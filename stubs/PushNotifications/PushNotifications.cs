// Stand-in for local push notifications (API of our own): logs each scheduled notice and keeps the last one.
using UnityEngine;

public static class PushNotifications
{
    public static string LastMessage { get; private set; }
    public static int LastDelayMs { get; private set; }

    public static void Schedule(string message, int delayMs)
    {
        LastMessage = message;
        LastDelayMs = delayMs;
        Debug.Log("[PushNotifications] schedule(" + message + ", " + delayMs + ")");
    }
}
