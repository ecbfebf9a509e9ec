// Stand-in for LeanTween: the static calls that move, scale or rotate a GameObject over time, and cancel.
using UnityEngine;

public static class LeanTween
{
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return LeanTweenRunner.Add(new LTDescr(gameObject, LTDescr.Kind.Scale, -1, to, time));
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        return LeanTweenRunner.Add(new LTDescr(gameObject, LTDescr.Kind.MoveLocal, -1, to, time));
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        return LeanTweenRunner.Add(new LTDescr(gameObject, LTDescr.Kind.MoveLocal, 1, new Vector3(0f, to, 0f), time));
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        return LeanTweenRunner.Add(new LTDescr(gameObject, LTDescr.Kind.Move, 0, new Vector3(to, 0f, 0f), time));
    }

    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        return LeanTweenRunner.Add(new LTDescr(gameObject, LTDescr.Kind.Move, 1, new Vector3(0f, to, 0f), time));
    }

    // Euler angles are tweened value by value, so 2080 on Y turns several times.
    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
    {
        return LeanTweenRunner.Add(new LTDescr(gameObject, LTDescr.Kind.Rotate, -1, to, time));
    }

    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
    {
        return LeanTweenRunner.Add(new LTDescr(gameObject, LTDescr.Kind.RotateLocal, -1, to, time));
    }

    public static LTDescr rotateY(GameObject gameObject, float to, float time)
    {
        return LeanTweenRunner.Add(new LTDescr(gameObject, LTDescr.Kind.RotateLocal, 1, new Vector3(0f, to, 0f), time));
    }

    // Stops every tween of the object where it stands, without its callbacks.
    public static void cancel(GameObject gameObject)
    {
        LeanTweenRunner.Cancel(gameObject);
    }
}
