using UnityEngine;

/// <summary>
/// Sits on the object tagged "UpsightManager"; AdManager asks it for placement content, which it
/// requests from Upsight.
/// </summary>
public class UpsightAdmanager : MonoBehaviour
{
	public void SendContentRequest(string placement)
	{
		Upsight.SendContentRequest(placement);
	}
}
