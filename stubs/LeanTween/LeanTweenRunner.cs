// Stand-in for LeanTween: the hidden object whose Update advances every running tween on the engine's frames.
using System.Collections.Generic;
using UnityEngine;

internal class LeanTweenRunner : MonoBehaviour
{
    static LeanTweenRunner instance;

    readonly List<LTDescr> tweens = new List<LTDescr>();

    internal static LTDescr Add(LTDescr tween)
    {
        // Made again when missing, e.g. after Engine.Reset destroyed it with its tweens.
        if (instance == null)
        {
            GameObject go = new GameObject("LeanTween");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<LeanTweenRunner>();
        }
        instance.tweens.Add(tween);
        return tween;
    }

    internal static void Cancel(GameObject target)
    {
        if (instance == null)
            return;
        foreach (LTDescr tween in instance.tweens)
        {
            if (tween.target == target)
                tween.done = true;
        }
        instance.tweens.RemoveAll(t => t.done);
    }

    void Update()
    {
        // A copy: callbacks may start or cancel tweens.
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (tween.done)
                continue;
            // A tween whose object was destroyed ends quietly.
            if (tween.target == null)
                tween.done = true;
            else
                tween.Advance(tween.useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime);
        }
        tweens.RemoveAll(t => t.done);
    }
}
