// Stand-in for NGUI: UISlider, a slider component that holds its value.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    public float value;
}
