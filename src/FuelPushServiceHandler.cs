using UnityEngine;

/// <summary>
/// Sits on the object tagged "FuelServiceManager". When the game closes with the energy bar not
/// full, it schedules a notice for the moment the bar will be full again.
/// </summary>
public class FuelPushServiceHandler : MonoBehaviour
{
	public string message = "Your fuel tanks are full. Time to get back into battle, Captain!";

	/// <summary>
	/// msUntilFull: milliseconds until the energy bar is full; 0 or less means it is full already
	/// and no notice is needed.
	/// </summary>
	public void AppExit(int msUntilFull)
	{
		if (msUntilFull > 0)
			PushNotifications.Schedule(message, msUntilFull);
	}
}
