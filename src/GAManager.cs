/// <summary>
/// Analytics wrapper: hands each design event on to GameAnalytics.
/// </summary>
public static class GAManager
{
	public static void LogDesignEvent(string eventName)
	{
		GA.API.Design.NewEvent(eventName);
	}
}
