// Stand-in for LeanTween: LTDescr, one running tween with its chained settings (ease, loops, time source, on-complete).
using System;
using UnityEngine;

public class LTDescr
{
    internal enum Kind { Move, MoveLocal, Scale, Rotate, RotateLocal }
    enum Loop { None, Clamp, PingPong }

    internal readonly GameObject target;
    internal readonly Kind kind;
    internal bool done;
    internal bool useEstimatedTime;
    readonly int axis; // -1: all three values, else only x (0), y (1) or z (2)
    readonly Vector3 from;
    readonly Vector3 to;
    readonly float time;
    float passed;
    bool backward;
    LeanTweenType ease = LeanTweenType.linear;
    Loop loop = Loop.None;
    int loopCount; // passes left; 0 or less with a loop type: endless
    Action onComplete;
    Action<object> onCompleteObject;

    internal LTDescr(GameObject target, Kind kind, int axis, Vector3 to, float time)
    {
        this.target = target;
        this.kind = kind;
        this.axis = axis;
        this.from = Read();
        this.to = Combine(from, to);
        this.time = time;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    public LTDescr setLoopPingPong()
    {
        loop = Loop.PingPong;
        return this;
    }

    public LTDescr setLoopClamp()
    {
        loop = Loop.Clamp;
        return this;
    }

    // For ping-pong each way counts as one loop.
    public LTDescr setLoopCount(int count)
    {
        loopCount = count;
        if (loop == Loop.None)
            loop = Loop.Clamp;
        return this;
    }

    public LTDescr setUseEstimatedTime(bool useEstimatedTime)
    {
        this.useEstimatedTime = useEstimatedTime;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setOnComplete(Action<object> onComplete)
    {
        onCompleteObject = onComplete;
        return this;
    }

    // Advances by dt; at the end the tween is done and its callbacks run.
    internal void Advance(float dt)
    {
        passed += dt;
        float ratio = time > 0f ? Mathf.Min(passed / time, 1f) : 1f;
        Write(Eased(backward ? 1f - ratio : ratio));
        if (ratio < 1f)
            return;
        if (loop != Loop.None && loopCount != 1)
        {
            if (loopCount > 1)
                loopCount--;
            passed = time > 0f ? passed - time : 0f;
            if (loop == Loop.PingPong)
                backward = !backward;
            return;
        }
        done = true;
        if (onComplete != null)
            onComplete();
        // The object form of the callback always gets null in this stub, unlike LeanTween, which
        // passes it the value set with setOnCompleteParam.
        if (onCompleteObject != null)
            onCompleteObject(null);
    }

    float Eased(float t)
    {
        // Only easeInQuart is eased in this stub; every other LeanTweenType falls back to linear,
        // unlike LeanTween, which gives each ease type its own curve.
        switch (ease)
        {
            case LeanTweenType.easeInQuart:
                return t * t * t * t;
            default:
                return t;
        }
    }

    Vector3 Read()
    {
        Transform t = target.transform;
        switch (kind)
        {
            case Kind.Move: return t.position;
            case Kind.MoveLocal: return t.localPosition;
            case Kind.Scale: return t.localScale;
            case Kind.Rotate: return t.eulerAngles;
            default: return t.localEulerAngles;
        }
    }

    void Write(float ratio)
    {
        Vector3 value = Combine(Read(), from + (to - from) * ratio);
        Transform t = target.transform;
        switch (kind)
        {
            case Kind.Move: t.position = value; break;
            case Kind.MoveLocal: t.localPosition = value; break;
            case Kind.Scale: t.localScale = value; break;
            case Kind.Rotate: t.eulerAngles = value; break;
            default: t.localEulerAngles = value; break;
        }
    }

    // The current vector with the tweened value put in (all of it, or only the tweened axis).
    Vector3 Combine(Vector3 current, Vector3 value)
    {
        if (axis == 0) return new Vector3(value.x, current.y, current.z);
        if (axis == 1) return new Vector3(current.x, value.y, current.z);
        if (axis == 2) return new Vector3(current.x, current.y, value.z);
        return value;
    }
}
