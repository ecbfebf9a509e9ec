/*
 * Static helpers that gate every ad request and display on PreferenceManager.AdsRemoved and send
 * it to one of several ad networks. The MoPub path has two steps: LoadMopub raises a persisted
 * counter and picks either the video or the interstitial unit to request, and ShowMopub later
 * displays the ad only once MoPubAndroidManager's shared state reads READY. The AdMob path keeps a
 * single static InterstitialAd and reloads it after it closes or whenever it isn't loaded.
 * ShowPHContent forwards a placement tag to an UpsightAdmanager component found in the scene by
 * tag.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System;


/**
 * Actually most of the Admob functions are _outdated_
 * Because of, WE HAVE MOPUB TO SHow AD.
 **/
public class AdManager {
	public const string AD_COUNT_PREFERENCE = "AD_COUNT_PREFERENCE";
	public static int AD_COUNT_SESSION = 0;
	/// <summary>
	/// Reads and writes go straight to PlayerPrefs, so the count survives app restarts; it reads as
	/// 0 until the key is first set.
	/// </summary>
	public static int AD_COUNT{
		get{
			return PlayerPrefs.GetInt(AD_COUNT_PREFERENCE,0);
		}
		set{
			PlayerPrefs.SetInt(AD_COUNT_PREFERENCE,value);
		}
	}
	/// <summary>
	/// LoadMopub requests nothing while the counter is at or below this value, so with 1 the first
	/// call after a fresh install only counts.
	/// </summary>
	public const int SKIP_AD_TILL = 1;

	public static bool TAPJOY_INIT;
	public const string TAPJOY_APP_SECRET_KEY = "YOUR_TAPJOY_APP_SECRET_KEY";
	public const string TAPJOY_APP_ID = "YOUR_TAPJOY_APP_ID";
	public const string TAPJOY_RECONNECT_ID = "YOUR_TAPJOY_RECONNECT_ID";

	public const string CB_APPID = "YOUR_CHARTBOOST_APP_ID";
	public const string CB_APPSIGNATURE = "YOUR_CHARTBOOST_APP_SIGNATURE";

	public const string AdMob_BannerAd = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	public const string AdMob_AllInterstitial = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

	public static BannerView bannerView;
	public static InterstitialAd interstitial;
	//PH = Placement hint
	public const string PH_GAMELAUNCH = "game_launch";
	public const string PH_GAMERESUME = "game_resume";
	public const string PH_LEVELCOMPLETE = "level_complete";
	public const string PH_STOREOPEN = "store_open";
	public const string PH_MAINMENU = "main_menu";
	public const string PH_INAPPOPEN = "iap_open";

	//PLATFORM constant////////////////
	public const int P_ANDROID = 0;
	public const int P_AMAZON = 1;
	/// <summary>
	/// Compile-time choice between the two platform constants above.
	/// </summary>
	public const int PLATFORM = P_ANDROID;
	///////////////////////////////
	
	public static void RequestAdMobInterstitial(){ 
		// When ads are removed no InterstitialAd is created, so interstitial can stay null;
		// ShowAdmobInterstitial checks for null before using it.
		if(PreferenceManager.AdsRemoved)
			return;
		
		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd(AdMob_AllInterstitial);
		// Create an empty ad request.
		AdRequest request = new AdRequest
			.Builder()
				.Build();
		// Load the interstitial with the request.
		interstitial.LoadAd(request);

		Debug.Log ("RequestAdMobInterstitial");
	}
	public static void ShowAdmobInterstitial(){
		if(PreferenceManager.AdsRemoved)
			return;
		// If the ad isn't ready, this call shows nothing and starts a new request instead, so a
		// later call may find it loaded.
		if(interstitial != null && interstitial.IsLoaded()){
			// Requesting again on close means the next show call can find a loaded ad.
			interstitial.AdClosed += (object sender, EventArgs e) => {
				RequestAdMobInterstitial();
			};
			interstitial.Show();
			Debug.Log ("ShowAdmonInterstitial");
		}else{
			RequestAdMobInterstitial();
		}
	}

	/// <summary>
	/// This handler and the ones below only print the event they receive and change no state.
	/// </summary>
	public void HandleAdLoaded(object sender, EventArgs args){
		MonoBehaviour.print("HandleAdLoaded event received.");
	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args){
		MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}
	
	public void HandleAdOpened(object sender, EventArgs args){
		MonoBehaviour.print("HandleAdOpened event received");
	}

	void HandleAdClosing(object sender, EventArgs args){
		MonoBehaviour.print("HandleAdClosing event received");
	}
	
	public void HandleAdClosed(object sender, EventArgs args){
		MonoBehaviour.print("HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication(object sender, EventArgs args){
		MonoBehaviour.print("HandleAdLeftApplication event received");
	}
	
	public void HandleInterstitialLoaded(object sender, EventArgs args){
		MonoBehaviour.print("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args){
		MonoBehaviour.print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, EventArgs args){
		MonoBehaviour.print("HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing(object sender, EventArgs args){
		MonoBehaviour.print("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed(object sender, EventArgs args){
		MonoBehaviour.print("HandleInterstitialClosed event received");
	}
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args){
		MonoBehaviour.print("HandleInterstitialLeftApplication event received");
	}

	public static UpsightAdmanager upSightAdmanager{
		get{
			// The lookup runs on every access with no caching, so an object tagged UpsightManager
			// carrying this component must be in the scene whenever ShowPHContent runs.
			return GameObject.FindGameObjectWithTag("UpsightManager").GetComponent<UpsightAdmanager>();
		}
	}
	
	public static void ShowPHContent(string tag){
		if(PreferenceManager.AdsRemoved)
			return;
		// The tag is passed on unchanged.
		upSightAdmanager.SendContentRequest(tag);
	}
	
	private static void LoadMopubInterstitial(){
		Debug.Log("AD_LOG: ADManager.LoadMopubInterstitial");
		if(PreferenceManager.AdsRemoved)
			return;
		// A request starts only from states other than READY or LOADING, so repeated calls during
		// a load or with an ad waiting do not start a second request.
		if(MoPubAndroidManager.INTERSTITIAL_AD_STATE != MoPubAndroidManager.INTERSTITIAL_STATES.READY 
		   && MoPubAndroidManager.INTERSTITIAL_AD_STATE != MoPubAndroidManager.INTERSTITIAL_STATES.LOADING ){
			Debug.Log("AD_LOG: Loading Interstitial. Ad State: "+MoPubAndroidManager.INTERSTITIAL_AD_STATE);
			MoPubAndroid.requestInterstitalAd(MP_AllInterstitial);
			// Set right after the request so that a call arriving before the load finishes sees
			// LOADING and skips.
			MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.LOADING;
		}
		else{
			Debug.Log("AD_LOG: Interstitial is already laoded. Ad State: "+MoPubAndroidManager.INTERSTITIAL_AD_STATE);
		}
	}
	private static void LoadMopubVideo(){
		Debug.Log("AD_LOG: ADManager.LoadMopubVideo");
		if(PreferenceManager.AdsRemoved)
			return;
		if(MoPubAndroidManager.INTERSTITIAL_AD_STATE != MoPubAndroidManager.INTERSTITIAL_STATES.READY 
		   && MoPubAndroidManager.INTERSTITIAL_AD_STATE != MoPubAndroidManager.INTERSTITIAL_STATES.LOADING ){
			Debug.Log("AD_LOG: Loading Interstitial. Ad State: "+MoPubAndroidManager.INTERSTITIAL_AD_STATE);
			// Shares INTERSTITIAL_AD_STATE with LoadMopubInterstitial, so an interstitial that is
			// loading or ready also blocks a video request, and the reverse; only the unit id
			// differs.
			MoPubAndroid.requestInterstitalAd(MP_VIDEO);
			MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.LOADING;
		}
		else{
			Debug.Log("AD_LOG: Interstitial is already laoded. Ad State: "+MoPubAndroidManager.INTERSTITIAL_AD_STATE);
		}
	}
	private static void ShowMopubContent(){
		Debug.Log("AD_LOG: ADManager.ShowMopubContent");
		if(PreferenceManager.AdsRemoved)
			return;
		Debug.Log("AD_LOG: Mopub full show");
		if(MoPubAndroidManager.INTERSTITIAL_AD_STATE == MoPubAndroidManager.INTERSTITIAL_STATES.READY){
			MoPubAndroid.showInterstitalAd();
			// Leaving READY stops a second ShowMopub from showing the same ad, and because SHOWING
			// is neither READY nor LOADING, the next LoadMopub may request again.
			MoPubAndroidManager.INTERSTITIAL_AD_STATE =  MoPubAndroidManager.INTERSTITIAL_STATES.SHOWING;
		}
		else{
			Debug.Log("AD_LOG: Ad is not ready. Ad State: "+MoPubAndroidManager.INTERSTITIAL_AD_STATE);
		}
	}
	public const string MP_BannerAd = "YOUR_MOPUB_BANNER_AD_UNIT_ID";
	public const string MP_AllInterstitial = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
	public const string MP_VIDEO = "YOUR_MOPUB_VIDEO_AD_UNIT_ID";
	
	public static void ShowMopub(){
		Debug.Log("AD_LOG: ADManager.ShowMopub");
		ShowMopubContent();
	}
	public static void LoadMopub(){
		Debug.Log("AD_LOG: ADManager.LoadMopub");
		// Incremented before the check, so for a fresh install the first call gives 1 and loads
		// nothing.
		AD_COUNT++;
		if(AD_COUNT > SKIP_AD_TILL){
			//Show multi-media every 3 times.
			if(AD_COUNT == 1 || AD_COUNT%3 == 0){
				Debug.Log("AD_LOG: ADManager.LoadMopub -> LoadMopubVideo");
				LoadMopubVideo();
			}else{
				Debug.Log("AD_LOG: ADManager.LoadMopub -> LoadMopubInterstitial");
				LoadMopubInterstitial();
			}
		}
	}
}
