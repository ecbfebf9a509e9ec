// Stand-in for NGUI: NGUITools.SetActive, which switches a GameObject on or off.
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}
