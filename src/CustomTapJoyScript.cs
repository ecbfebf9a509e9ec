using UnityEngine;
using System.Collections.Generic;

public class CustomTapJoyScript : MonoBehaviour{
	#if UNITY_ANDROID
	private static string ENABLE_LOGGING_ANDROID = "enable_logging";
	#endif
	// Use this for initialization
	void Start (){
		#if UNITY_ANDROID
		if(Application.platform == RuntimePlatform.Android)
			AndroidJNI.AttachCurrentThread();
		#endif
		
		Dictionary<string, object> connectFlags = new Dictionary<string, object>();
		
		#if UNITY_ANDROID
		if (Application.platform == RuntimePlatform.Android) {
			connectFlags.Add(ENABLE_LOGGING_ANDROID, true);
			TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY", connectFlags);
		}
		#endif
	}
	
	void OnEnable(){
		// Subscribe to Tapjoy connect call succes events (available for all platforms)
		TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
		
		// Subscribe to Tapjoy connect call failed events (available for all platforms)
		TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;
	}
	
	void OnDisable(){
		// Unsubscribe Tapjoy connect call succes events (available for all platforms)
		TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
		
		// Unsubscribe to Tapjoy connect call failed events (available for all platforms)
		TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;
	}
	
	// Sample code handling Tapjoy connect call succeeded event (available for all platforms)
	public void HandleTapjoyConnectSuccess(){
		Debug.Log("C#: HandleTapjoyConnectSuccess");
		
		// tj_events_success_id is an Event you created at http://dev.tapjoy.com. Eg. "Level 1 Complete"
		TapjoyPlugin.ActionComplete("YOUR_TAPJOY_ACTION_ID");
	}
	
	// Sample code handling Tapjoy connect call failed event (available for all platforms)
	public void HandleTapjoyConnectFailed(){
		Debug.Log("C#: HandleTapjoyConnectFailed");
	}
}
