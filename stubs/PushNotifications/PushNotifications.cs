// Stand-in for local push notifications (API of our own): logs each scheduled notice and keeps the last one's delay.
using UnityEngine;

public static class PushNotifications
{
    public static int LastDelayMs { get; private set; }

    public static void Schedule(string message, int delayMs)
    {
        LastDelayMs = delayMs;
        Debug.Log("[PushNotifications] schedule(" + message + ", " + delayMs + ")");
    }
}
