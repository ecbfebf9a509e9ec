// Stand-in for the Upsight ad service (API of our own, called by the game's UpsightAdmanager): logs each content request.
using UnityEngine;

public static class Upsight
{
    public static void SendContentRequest(string placement)
    {
        Debug.Log("[Upsight] sendContentRequest(" + placement + ")");
    }
}
