/*
 * Keeps this object across scene loads and, on non-Amazon builds, creates the Tapstream SDK on
 * start.
 */
using UnityEngine;

public class TapStreamManager : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad (this);
	}

	void Start () {
		if (!Constants.isAmazonBuild) {
			Tapstream.Config config = new Tapstream.Config ();
			Tapstream.Create ("YOUR_ACCOUNT_NAME", "YOUR_SDK_SECRET", config);
		}
	}

}
