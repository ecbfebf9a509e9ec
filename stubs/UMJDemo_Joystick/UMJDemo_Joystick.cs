// Stand-in for the UMJ demo joystick: holds its touch force and direction (each axis -100..100), set by the caller.
using UnityEngine;

public class UMJDemo_Joystick : MonoBehaviour
{
    public float JSK_TouchForce;
    public Vector2 JSK_Direction;
}
