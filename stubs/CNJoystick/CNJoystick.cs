// Stand-in for the CNJoystick on-screen joystick: its touch and move events, driven by SetInput (the example's `joystick X Y`).
using System;
using UnityEngine;

public class CNJoystick : MonoBehaviour
{
    // The finger the joystick reports as its own; typed touches use other ids.
    const int JoystickFingerId = 9;

    public event Action<Vector3> JoystickMovedEvent;
    public event Action FingerTouchedEvent;
    public event Action FingerLiftedEvent;
    public event Action<Touch> FingerTouchedRefEvent;

    Vector3 input;
    bool touched;

    // Stick position, each value -1..1; (0, 0) lifts the finger.
    public void SetInput(float x, float y)
    {
        input = new Vector3(x, y, 0f);
        if (x == 0f && y == 0f)
        {
            touched = false;
            if (FingerLiftedEvent != null)
                FingerLiftedEvent();
            return;
        }
        if (!touched)
        {
            touched = true;
            if (FingerTouchedEvent != null)
                FingerTouchedEvent();
            Touch touch = new Touch();
            touch.fingerId = JoystickFingerId;
            touch.position = transform.position;
            touch.phase = TouchPhase.Began;
            if (FingerTouchedRefEvent != null)
                FingerTouchedRefEvent(touch);
        }
        if (JoystickMovedEvent != null)
            JoystickMovedEvent(input);
    }

    // Like a held stick, the move is raised again every frame until lifted.
    void Update()
    {
        if (touched && JoystickMovedEvent != null)
            JoystickMovedEvent(input);
    }
}
