// Stand-in for GameAnalytics: GA.API.Design.NewEvent, which logs the design event.
using UnityEngine;

public static class GA
{
    public static class API
    {
        public static class Design
        {
            public static void NewEvent(string eventName)
            {
                Debug.Log("[GA] newEvent(" + eventName + ")");
            }
        }
    }
}
