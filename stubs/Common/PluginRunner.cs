// Stand-in helper shared by the plug-in stand-ins: a hidden object that runs their deferred answers on the engine's next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class PluginRunner : MonoBehaviour
{
    static PluginRunner instance;

    // Each answer with the frame it was queued in; it runs in a later frame.
    readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();

    public static void NextFrame(Action action)
    {
        if (instance == null)
        {
            GameObject go = new GameObject("PluginRunner");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<PluginRunner>();
        }
        instance.pending.Add(new KeyValuePair<int, Action>(Time.frameCount, action));
    }

    void Update()
    {
        int frame = Time.frameCount;
        List<KeyValuePair<int, Action>> due = pending.FindAll(p => p.Key < frame);
        pending.RemoveAll(p => p.Key < frame);
        foreach (KeyValuePair<int, Action> p in due)
            p.Value();
    }
}
