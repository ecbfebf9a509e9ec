/*
 * Starts up the app and stays across scene loads. After 0.1 s it loads the loading scene with
 * "ServerLogin" as the target, and after 3 s it tries to sign in to Google Play Games. It also
 * shows the launch ad content and reports the app open to the ad SDK. Resuming shows resume ad
 * content on alternate resumes, but only after a 25 s startup grace period and one ignored call.
 * Escape or P pauses gameplay when the guard checks allow it.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using System.Collections;
using GooglePlayGames.BasicApi;
using System.Collections.Generic;
using GooglePlayGames;

public class GameState : MonoBehaviour {

    [SerializeField]
    private bool clearPrefs = false;
    private const float INIT_TIME = 25f;
    private bool doneInit = false;
    bool shownOnce = false;

    void Awake()
    {
        // When clearPrefs is set in the inspector, every Awake wipes all PlayerPrefs.
        if(clearPrefs == true)
        {
            PlayerPrefs.DeleteAll();
        }
        Input.multiTouchEnabled = true;
        // Invoke finds the method by its name string, so renaming loadGameplayScene would silently
        // stop the scene load.
        Invoke("loadGameplayScene", 0.1f);
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        GooglePlayGames.PlayGamesPlatform.Activate();
        StartCoroutine(LoginPlayServices());
        AdManager.ShowPHContent("game_launch");
        DontDestroyOnLoad(gameObject);
        MoPubAndroid.reportApplicationOpen();
        MoPubAndroid.initAppLovinSDK();
    }

    IEnumerator LoginPlayServices() 
    {
        // Sign-in is tried once, 3 s after Awake, and is skipped if a user is already
        // authenticated.
        yield return new WaitForSeconds(3);
  
            if (!Social.localUser.authenticated) {
                Social.localUser.Authenticate((bool  success)=>{
                    if(success)
                    {
                        Debug.Log ("Log In successfull with google play games");
                        // HasLogIn is set only on success, and achievements are loaded only then;
                        // OnLoadAC just logs their count.
                        PreferenceManager.HasLogIn = true;
                            // Load achievements
                            Social.LoadAchievements(OnLoadAC);
                    } else {
                        Debug.Log("Failed to sign in with Google Play Games.");                      
                    }
                });
            }
           
    }

 
  public void OnLoadAC(IAchievement[] achievements) {
    Debug.Log("GPGUI: Loaded Achievements: " + achievements.Length);
  }



    void OnEnable()
    {
        Debug.Log("*********Enable" );
        // The subscription is removed in OnDisable, so the handler does not stay attached to a
        // disabled object.
        MoPubAndroidManager.onInterstitialFailedEvent += OnMopubFailed;
       
    }
    void OnDisable()
    { 
        MoPubAndroidManager.onInterstitialFailedEvent -= OnMopubFailed;
    }

    void OnMopubFailed()
    {
        Debug.Log("AdLog: Failed to reload. Attempting again ...");
    }
        void onAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received.");
   
    }
    void loadGameplayScene()
    {
        // The target is set before LoadingScene is requested.
        SwitchScreenScript.Target = "ServerLogin";
        Application.LoadLevel("LoadingScene");
    }
    void OnApplicationPause(bool pauseStatus)
    {
        // Any pause or resume within the first 25 s of real time is ignored entirely.
        if (Time.realtimeSinceStartup < INIT_TIME)
        {
            Debug.Log("returning, realtime is : " + Time.realtimeSinceStartup);
            return;
        }
       
            // The first call after the grace period only sets doneInit and shows nothing.
            if (!doneInit)
            {
                doneInit = true;
            }
        else
        {
            if (pauseStatus == false)
            {
                // Resumes alternate: the first shows "game_resume", the second only resets the
                // flag, the third shows again.
                if (!shownOnce)
                {
                    shownOnce = true;
                    AdManager.ShowPHContent("game_resume");
                }
                else
                {
                    shownOnce = false;
                }
            }
        }
    }

    void Update()
    {
        // Ignored while the back button is disabled, while in the loading scene, or before the
        // pre-play tutorial is done. Only the gameplay scene reacts, and only if it is not already
        // paused; it then pauses and tells the HUD.
        if(Input.GetKeyUp(KeyCode.Escape)  || Input.GetKeyUp(KeyCode.P))
        {
            if(Constants.isBackButtonDisabled)
                return;

			if(Constants.Current_Scene == Constants.Android_Scene.LOADING)
				return;

			if(!Tank3DMenuTutorialManager.IsPrePlayTutorialDone())
				return;
                
			switch(Constants.Current_Scene)
			{
				case Constants.Android_Scene.GAMEPLAY : 
				                                    if(!Methods.isPaused())
				                                    {
				                                        Methods.pauseGame();
				                                        Constants.getHud().onBackPause();
				                                    }
				                                    break;
			}
	   
        }	
    }
}
