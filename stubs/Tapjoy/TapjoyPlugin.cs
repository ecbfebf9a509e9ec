// Stand-in for the Tapjoy plug-in: TapjoyPlugin, which logs each call; a connect request succeeds on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class TapjoyPlugin
{
    public static event Action connectCallSucceeded;
    public static event Action connectCallFailed;

    public static void RequestTapjoyConnect(string appId, string secretKey, Dictionary<string, object> flags)
    {
        Debug.Log("[Tapjoy] requestTapjoyConnect(" + appId + ")");
        PluginRunner.NextFrame(() =>
        {
            if (connectCallSucceeded != null)
                connectCallSucceeded();
        });
    }

    public static void ActionComplete(string actionId)
    {
        Debug.Log("[Tapjoy] actionComplete(" + actionId + ")");
    }
}
