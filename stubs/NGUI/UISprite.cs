// Stand-in for NGUI: UISprite, a sprite component that holds its fill amount.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public float fillAmount = 1f;
}
