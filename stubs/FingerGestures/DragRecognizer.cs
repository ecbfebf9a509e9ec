// Stand-in for FingerGestures: DragRecognizer, which raises OnGesture while the first touch (or the held mouse button) moves.
using System;
using UnityEngine;

public class DragRecognizer : MonoBehaviour
{
    public event Action<DragGesture> OnGesture;

    bool held;
    Vector2 last;

    void Update()
    {
        bool down;
        Vector2 position;
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            down = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
            position = touch.position;
        }
        else
        {
            down = Input.GetMouseButton(0);
            position = Input.mousePosition;
        }
        Vector2 delta = position - last;
        // Only held moves are raised here; FingerGestures also raises a drag's start and end.
        if (down && held && (delta.x != 0f || delta.y != 0f) && OnGesture != null)
            OnGesture(new DragGesture { DeltaMove = delta });
        held = down;
        last = position;
    }
}
