// Stand-in for 2D Toolkit: tk2dCamera, a behaviour beside the Camera it drives (reached through .camera).
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
}
