// Stand-in for FingerGestures: DragGesture, one drag step with its move since the last one.
using UnityEngine;

public class DragGesture
{
    public Vector2 DeltaMove;
}
