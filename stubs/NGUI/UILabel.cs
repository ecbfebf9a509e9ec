// Stand-in for NGUI: UILabel, a label component that holds its text.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}
