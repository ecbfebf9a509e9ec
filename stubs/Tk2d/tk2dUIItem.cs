// Stand-in for 2D Toolkit: tk2dUIItem, the button component; a click (the example sends OnClick) sends its method to its target.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName = "";

    void OnClick()
    {
        if (sendMessageTarget != null && SendMessageOnClickMethodName.Length > 0)
            sendMessageTarget.SendMessage(SendMessageOnClickMethodName, SendMessageOptions.DontRequireReceiver);
    }
}
