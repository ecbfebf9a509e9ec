// Stand-in for iTween: the iTween component, one running tween on its GameObject, started by MoveTo/MoveBy/RotateBy/ScaleTo.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutSine }
    public enum LoopType { none, pingPong }

    enum Kind { Position, LocalPosition, Scale, Rotation }

    Kind kind;
    Vector3 from;
    Vector3 to;
    float time;
    EaseType easeType;
    LoopType loopType;
    float passed;
    bool backward;
    bool running;

    // Pairs of key and value: "position", target, "time", 1f, ...
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    // Keys: position, islocal, time, easetype, looptype.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        bool isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        Vector3 position = (Vector3)args["position"];
        if (isLocal)
            Launch(target, Kind.LocalPosition, target.transform.localPosition, position, args);
        else
            Launch(target, Kind.Position, target.transform.position, position, args);
    }

    // Keys: x, y, z (moved along the object's own axes), time, easetype, looptype.
    public static void MoveBy(GameObject target, Hashtable args)
    {
        Vector3 from = target.transform.position;
        Launch(target, Kind.Position, from, from + target.transform.TransformDirection(Amount(args)), args);
    }

    // Keys: x, y, z in whole turns (0.5 = 180 degrees), time, easetype, looptype.
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Vector3 from = target.transform.localEulerAngles;
        Launch(target, Kind.Rotation, from, from + Amount(args) * 360f, args);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Launch(target, Kind.Scale, target.transform.localScale, scale, Hash("time", time));
    }

    static Vector3 Amount(Hashtable args)
    {
        return new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f));
    }

    static float Number(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    static void Launch(GameObject target, Kind kind, Vector3 from, Vector3 to, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.from = from;
        tween.to = to;
        tween.time = Number(args, "time", 1f);
        tween.easeType = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        tween.loopType = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
    }

    // When it starts, a new tween replaces one of the same kind running on the object, so a tween
    // launched every frame still gets its frame.
    void Start()
    {
        foreach (iTween other in GetComponents<iTween>())
        {
            if (other.kind == kind && other.running)
            {
                other.enabled = false;
                Destroy(other);
            }
        }
        running = true;
    }

    void Update()
    {
        passed += Time.deltaTime;
        float ratio = time > 0f ? Mathf.Min(passed / time, 1f) : 1f;
        float t = backward ? 1f - ratio : ratio;
        if (easeType == EaseType.easeInOutSine)
            t = -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
        Vector3 value = from + (to - from) * t;
        switch (kind)
        {
            case Kind.Position: transform.position = value; break;
            case Kind.LocalPosition: transform.localPosition = value; break;
            case Kind.Scale: transform.localScale = value; break;
            default: transform.localEulerAngles = value; break;
        }
        if (ratio < 1f)
            return;
        if (loopType == LoopType.pingPong)
        {
            passed -= time;
            backward = !backward;
            return;
        }
        enabled = false;
        Destroy(this);
    }
}
