// Stand-in for the Standard Assets MouseLook script: only its component type is used (a field of LevelWinFail).
using UnityEngine;

public class MouseLook : MonoBehaviour
{
}
