// Stand-in for 2D Toolkit: tk2dSprite, a sprite component that holds its sprite name and colour.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public string spriteName;
    public Color color = new Color(1f, 1f, 1f, 1f);

    public void SetSprite(string name)
    {
        spriteName = name;
    }
}
