// Stand-in for 2D Toolkit: tk2dUIItem, the button component whose clicks the example sends as messages.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
}
