/*
 * Boots the example's scenes and checks the services started at launch, the ads, the rate-us
 * prompt, the camera, touch and model scripts, and small screens. Most checks either read what the
 * game and services print, captured with Logged and counted with Count, or inspect scene objects
 * after simulated frames. Press, Drag and Key drive input one frame at a time. RunCoarse makes
 * long waits cheaper by lengthening the frame. Static flags that a test changes, such as the
 * Amazon and editor switches, are restored in finally blocks so later tests do not inherit them.
 */
using System;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.Android;
using GooglePlayGames.BasicApi;
using UnityEngine;
using Xunit;

/// <summary>
/// Boot and its services, ads, partner services, the camera scripts, the touch and model scripts
/// and the small screens, in the example's scenes.
/// </summary>
public class ServicesTests : GameTest
{
	// Boots with a Play Games player not signed in yet; sign-in comes 3 s after launch.
	static PlayGamesPlatform BootUnsignedIn(string scene)
	{
		Boot(scene);
		// Social.Active is replaced after Boot, so the game's later sign-in goes through this
		// fresh, unauthenticated platform, which the test then inspects.
		PlayGamesPlatform platform = new PlayGamesPlatform();
		Social.Active = platform;
		return platform;
	}

	static void Press(float x, float y, bool down)
	{
		// The mouse and the touch list are set together, so scripts reading either one see the
		// same press. A release empties the touch list, and every press reports the Moved phase,
		// even the first.
		Input.mousePosition = new Vector3(x, y, 0);
		Input.SetMouseButton(0, down);
		Input.SetTouches(down ? new Touch[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Moved } } : new Touch[0]);
		Engine.Step();
	}

	static void Drag(float y, params float[] xs)
	{
		// Each x takes one held frame, and then the last x is released in place. For example,
		// Drag(360, 640, 700, 760) takes four frames, all at y = 360.
		foreach (float x in xs)
			Press(x, y, true);
		Press(xs[xs.Length - 1], y, false);
	}

	// Runs simulated time in longer frames, for waits that nothing but a timer watches.
	static void RunCoarse(float seconds, float frameTime)
	{
		float frame = Engine.FrameTime;
		Engine.FrameTime = frameTime;
		try
		{
			Engine.Run(seconds);
		}
		finally
		{
			// Restored in finally, so a failed run does not leave later steps using the coarse
			// frame time.
			Engine.FrameTime = frame;
		}
	}

	static void Key(KeyCode key)
	{
		// The key is down for exactly one frame and up for the next, so scripts see both a press
		// and a release.
		Input.SetKey(key, true);
		Engine.Step();
		Input.SetKey(key, false);
		Engine.Step();
	}

	[Fact]
	public void BootShowsTheLaunchAdConnectsItsServicesAndSignsInThreeSecondsLater()
	{
		PlayGamesPlatform platform = null;
		string log = Logged(() =>
		{
			platform = BootUnsignedIn("ServerLogin");
			// Running to 2.9 s after launch subtracts the time Boot has already used. Signing in
			// between 2.9 s and 3.1 s is what this window pins down.
			Engine.Run(2.9f - Time.time);
			Assert.False(platform.localUser.authenticated);
			Engine.Run(0.2f);
		});
		// Contains checks only that each startup line was printed, not the order of the lines.
		Assert.Contains("[PlayGames] activate()", log);
		Assert.Contains("[Upsight] sendContentRequest(game_launch)", log);
		Assert.Contains("[MoPub] reportApplicationOpen()", log);
		Assert.Contains("[Tapstream] create(", log);
		Assert.Contains("[Tapjoy] requestTapjoyConnect(", log);
		Assert.Contains("C#: HandleTapjoyConnectSuccess", log);
		Assert.Contains("[Tapjoy] actionComplete(", log);
		Assert.True(platform.localUser.authenticated);
		Assert.True(PreferenceManager.HasLogIn);
		Assert.IsType<AndroidClient>(platform.Client);
		Assert.Contains("GPGUI: Loaded Achievements: 0", log);
		Assert.Equal("ServerLogin", Application.loadedLevelName);
	}

	[Fact]
	public void ClearPrefsWipesTheStoreAtLaunchOnlyWhenSet()
	{
		PlayerPrefs.SetInt("KEPT", 1);
		// A normal boot leaves the stored preferences alone.
		Load("Boot");
		Assert.True(PlayerPrefs.HasKey("KEPT"));

		// The object is built inactive so clearPrefs can be set before its Awake runs; activating
		// it then wipes the whole store, including KEPT.
		GameObject state = new GameObject("ClearingGameState");
		state.SetActive(false);
		Scenes.Set(state.AddComponent<GameState>(), "clearPrefs", true);
		state.SetActive(true);
		Assert.False(PlayerPrefs.HasKey("KEPT"));
	}

	[Fact]
	public void ResumeAdSkipsTheFirst25SecondsAndTheFirstEventThenShowsOnEveryOtherResume()
	{
		Load("Boot");
		// A resume right after boot falls inside the first 25 s, so no resume ad is requested.
		Assert.DoesNotContain("game_resume", Logged(() => Engine.Pause(false)));
		// This runs 25 s as 50 frames of 0.5 s each. After the window, the first resume is skipped
		// and then every other resume shows the ad.
		RunCoarse(25f, 0.5f);
		List<bool> shown = new List<bool>();
		for (int i = 0; i < 4; i++)
			shown.Add(Logged(() => Engine.Pause(false)).Contains("[Upsight] sendContentRequest(game_resume)"));
		Assert.Equal(new[] { false, true, false, true }, shown);
	}

	[Fact]
	public void AdsSkipTheFirstPlayThenShowTheLoadedInterstitialAndEveryThirdAVideo()
	{
		Boot("Menu");
		// The state is reset, so the test starts with no interstitial loaded, whatever boot left
		// behind.
		MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.NONE;
		string log = Logged(() =>
		{
			AdManager.LoadMopub();
			// The first show is skipped: nothing is loaded, the state stays NONE, and the
			// not-ready line is logged.
			AdManager.ShowMopub();
			Engine.Step();
			Assert.Equal(MoPubAndroidManager.INTERSTITIAL_STATES.NONE, MoPubAndroidManager.INTERSTITIAL_AD_STATE);
			AdManager.LoadMopub();
			Assert.Equal(MoPubAndroidManager.INTERSTITIAL_STATES.LOADING, MoPubAndroidManager.INTERSTITIAL_AD_STATE);
			// Two frames let the requested ad finish loading, so the next show moves it to
			// SHOWING.
			Engine.Step();
			Engine.Step();
			AdManager.ShowMopub();
			Assert.Equal(MoPubAndroidManager.INTERSTITIAL_STATES.SHOWING, MoPubAndroidManager.INTERSTITIAL_AD_STATE);
			AdManager.LoadMopub();
			AdManager.ShowPHContent(AdManager.PH_STOREOPEN);
		});
		Assert.Contains("AD_LOG: Ad is not ready. Ad State: NONE", log);
		// Of the two shows, only the one with a loaded ad reaches the ad service. Across the three
		// loads, the log holds a request for both the interstitial unit and the video unit.
		Assert.Equal(1, Count(log, "[MoPub] showInterstitalAd()"));
		Assert.Contains("[MoPub] requestInterstitalAd(" + AdManager.MP_AllInterstitial + ")", log);
		Assert.Contains("[MoPub] requestInterstitalAd(" + AdManager.MP_VIDEO + ")", log);
		Assert.Contains("[Upsight] sendContentRequest(store_open)", log);
	}

	[Fact]
	public void AdCounterOutlivesTheSessionCountsWhenAdsAreRemovedAndAFailedLoadIsRequestedAgain()
	{
		Load("Boot");
		MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.NONE;
		// The counter is read from the stored preference, so it goes from 1 to 2 even with ads
		// removed, while nothing is sent to either ad service.
		PlayerPrefs.SetInt(AdManager.AD_COUNT_PREFERENCE, 1);
		PreferenceManager.AdsRemoved = true;
		string removed = Logged(() =>
		{
			AdManager.LoadMopub();
			AdManager.ShowPHContent(AdManager.PH_MAINMENU);
		});
		Assert.Equal(2, AdManager.AD_COUNT);
		Assert.DoesNotContain("[MoPub]", removed);
		Assert.DoesNotContain("[Upsight]", removed);

		PreferenceManager.AdsRemoved = false;
		MoPubAndroid.TestFailNextRequest();
		string failed = Logged(() =>
		{
			AdManager.LoadMopub();
			// The second load, issued while the first is still pending, sends no further request.
			// The failure two frames later logs the reload line and returns the state to NONE, so
			// the next load requests again.
			AdManager.LoadMopub();
			Engine.Step();
			Engine.Step();
		});
		Assert.Equal(1, Count(failed, "[MoPub] requestInterstitalAd("));
		Assert.Contains("AdLog: Failed to reload", failed);
		Assert.Equal(MoPubAndroidManager.INTERSTITIAL_STATES.NONE, MoPubAndroidManager.INTERSTITIAL_AD_STATE);
		Assert.Contains("[MoPub] requestInterstitalAd(", Logged(AdManager.LoadMopub));
	}

	[Fact]
	public void PartnerServicesAmazonBuildEditorClientAndRateUs()
	{
		Constants.isAmazonBuild = true;
		Application.isEditor = true;
		PlayGamesPlatform platform = null;
		string log;
		try
		{
			log = Logged(() =>
			{
				platform = BootUnsignedIn("ServerLogin");
				Engine.Run(3f);
				Load("Menu");
			});
		}
		finally
		{
			Constants.isAmazonBuild = false;
			Application.isEditor = false;
		}
		// In an Amazon build there is no attribution line, and in the editor the platform gets a
		// DummyClient.
		Assert.DoesNotContain("[Tapstream]", log);
		Assert.IsType<DummyClient>(platform.Client);

		AnimateTweenUsingPositionArray rateUs = GameObject.Find("RateUs").GetComponent<AnimateTweenUsingPositionArray>();
		Engine.Run(0.5f);
		// The rate-us prompt slides to its first position within 0.5 s of the menu loading.
		Assert.Equal(rateUs.positions[0], rateUs.transform.localPosition);
		// Maybe leaves the prompt eligible. Yes opens the store page and marks it rated, and so
		// does Don't Show, as the reset in between proves.
		rateUs.SendMessage("OnMayBe");
		Assert.False(PreferenceManager.HasRatedUs);
		Assert.Contains("Application.OpenURL: market://details?id=", Logged(() => rateUs.SendMessage("OnYes")));
		Assert.True(PreferenceManager.HasRatedUs);
		PreferenceManager.HasRatedUs = false;
		rateUs.SendMessage("OnDontShow");
		Assert.True(PreferenceManager.HasRatedUs);
		Load("Menu");
		Engine.Run(0.5f);
		// After the reload the prompt is found again, and because the player has rated, it rests
		// at its second position.
		Assert.Equal(rateUs.positions[1], GameObject.Find("RateUs").transform.localPosition);
	}

	[Fact]
	public void CameraIntroTypesItsCaptionsKeepsBackOffThenHandsTheCameraToSmoothFollow()
	{
		// The game is unpaused and its tutorials are marked done before Boot, so the battle starts
		// straight into the intro.
		Methods.resumeGame();
		Tank3DMenuTutorialManager.SetPrePlayTutorialDone(1);
		Tank3DMenuTutorialManager.SetAirstrikeTutorialDone(1);
		Boot("ShipLevel");
		HudScript hud = Find<HudScript>();
		GameObject intro = Camera.main.gameObject;
		Engine.Run(0.3f);
		string caption = intro.GetComponentInChildren<TextMesh>().text;
		// After 0.3 s the caption is only partly typed: a proper prefix of the full text, longer
		// than one character.
		Assert.True(caption.Length > 1 && caption.Length < "Enemy ahead".Length && "Enemy ahead".StartsWith(caption), caption);
		Assert.False(intro.GetComponent<SmoothFollow>().enabled);
		Assert.False(hud.aim.activeSelf);
		// During the intro, SmoothFollow is off, the aim is hidden, and P does not pause.
		Key(KeyCode.P);
		Assert.False(Methods.isPaused());

		Engine.Run(0.5f);
		// About 3.1 s after load the intro has ended. Follow and aim are on, and P pauses; the
		// game is resumed afterwards so it is left unpaused.
		RunCoarse(2.6f, 0.1f);
		Assert.True(intro.GetComponent<SmoothFollow>().enabled);
		Assert.True(hud.aim.activeSelf);
		Key(KeyCode.P);
		Assert.True(Methods.isPaused());
		Methods.resumeGame();
	}

	[Fact]
	public void CameraShakeSettlesTuningButtonsMoveTheFollowAndTheFlagKeepsItsRotation()
	{
		Boot("ShipLevel");
		CameraShake shake = Find<CameraShake>();
		// A shake of 0.1 moves the camera on the next frame and settles back to the origin within
		// 0.2 s.
		shake.shake = 0.1f;
		Engine.Step();
		Assert.NotEqual(Vector3.zero, shake.transform.localPosition);
		Engine.Run(0.2f);
		Assert.Equal(Vector3.zero, shake.transform.localPosition);

		// Distance and height are static fields. Two distance steps and one height step give 10 +
		// 2 × 0.1 = 10.2 and 5 − 0.1 = 4.9 on the next frame.
		SmoothFollow.distance = 10f;
		SmoothFollow.height = 5f;
		foreach (string button in new[] { "incD", "incD", "decH" })
			GameObject.Find(button).SendMessage("OnClick");
		Engine.Step();
		Assert.Equal("dist: 10.2", GameObject.Find("CamDistance").GetComponent<UILabel>().text);
		Assert.Equal("height: 4.9", GameObject.Find("CamHeight").GetComponent<UILabel>().text);

		// One frame after the ship turns 90°, the flag is still within 0.01° of the identity
		// rotation.
		GameObject.Find("PlayerShip").transform.rotation = Quaternion.Euler(0, 90, 0);
		Engine.Step();
		Assert.True(Quaternion.Angle(Quaternion.identity, GameObject.Find("ShipFlag").transform.rotation) < 0.01f);
	}

	[Fact]
	public void DragsSpinTheWorkshopModelAndTurnTheTouchedShipWhileTweensMoveTheModels()
	{
		Boot("Menu");
		Transform model = GameObject.Find("WorkshopModel").transform;
		Rigidbody display = GameObject.Find("DisplayShip").GetComponent<Rigidbody>();
		// A drag from x 640 to 760 at y 360 passes over the display ship. It turns the workshop
		// model more than 5° and gives the ship a negative spin about y.
		Drag(360, 640, 700, 760);
		Assert.True(model.localEulerAngles.y > 5f, model.localEulerAngles.ToString());
		Assert.True(display.angularVelocity.y < -1f);
		Assert.True(display.GetComponent<Collider>().enabled);
		// The objects under a tap are those on the camera's ray through it.
		Assert.Contains(display.gameObject, display.GetComponent<TouchDragRotate>().GetTouchedGameObjs(new Vector3(640, 360, 0)));

		// A drag that begins off the ship leaves it to its idle turn; a disabled workshop spins nothing.
		float yaw = model.localEulerAngles.y;
		// The spin is zeroed and the workshop handler disabled. A drag along y = 100 then leaves
		// the model's yaw as it was, shows no workshop camera, and leaves the ship almost still.
		display.angularVelocity = Vector3.zero;
		model.GetComponent<WorkshopTouchHandler>().disableTouchHandler();
		Drag(100, 100, 200, 300);
		Assert.Equal(yaw, model.localEulerAngles.y);
		Assert.Null(GameObject.Find("WorkshopCamera"));
		Assert.True(display.angularVelocity.y > -0.1f);

		Transform banner = GameObject.Find("MenuBanner").transform;
		// With reset on disable set, the banner ends its move at (0, 200, 0) and returns to the
		// origin as soon as it is deactivated.
		banner.GetComponent<AnimatedMoveToPosition>().shouldResetOnDisable = true;
		Engine.Run(1.5f);
		Assert.Equal(new Vector3(0, 200, 0), banner.localPosition);
		banner.gameObject.SetActive(false);
		Assert.Equal(Vector3.zero, banner.localPosition);
		// The same 1.5 s also moves the hangar ship and turns the loading spinner into these
		// ranges.
		Assert.InRange(GameObject.Find("HangarShip").transform.position.y, 0.15f, 0.3f);
		Assert.InRange(GameObject.Find("LoadingSpinner").transform.eulerAngles.z, 15f, 20f);
	}

	[Fact]
	public void EpisodesLockUntilTheirLevelAndCopiesSystemInfoAndTintsShow()
	{
		Boot("Menu");
		GameObject locked = GameObject.Find("Episode2");
		// At the starting XP, episode 2 is locked: its label names the level, its collider is off,
		// and its lock is shown. Reloading with 10000 XP enables it.
		Assert.Equal("UNLOCK AT LEVEL 5", locked.GetComponentInChildren<TextMesh>().text);
		Assert.False(locked.GetComponent<Collider>().enabled);
		Assert.True(Scenes.FindInactive("Episode2Lock").activeSelf);
		Assert.Equal("EPISODE 1", GameObject.Find("Episode1Text").GetComponent<TextMesh>().text);
		Assert.False(Scenes.FindInactive("Episode1Lock").activeSelf);
		ServerPreference.SetXP(10000);
		Load("Menu");
		Assert.True(GameObject.Find("Episode2").GetComponent<Collider>().enabled);

		CopyTextOnEnable copy = Find<CopyTextOnEnable>();
		copy.source.text = "7";
		// Turning the object off and on makes it copy the source text into its destination on
		// enable.
		copy.gameObject.SetActive(false);
		copy.gameObject.SetActive(true);
		Assert.Equal("7", copy.destination.text);

		GUI.Call info = GUI.Calls.Find(c => c.control == "TextArea");
		// GUI.Calls records the immediate-mode calls. The info area fills the screen minus a
		// 10-pixel margin.
		Assert.Equal(new Rect(10, 10, Screen.width - 20, Screen.height - 20), info.position);
		Assert.Contains("\n deviceModel:" + SystemInfo.deviceModel, info.text);

		Load("ShipLevel");
		TempEnvColor env = Find<TempEnvColor>();
		string[] shades = { "sunny", "devils evening", "pale water", "open ocean", "dusk", "night" };
		int first = Array.IndexOf(shades, env.dispName.text);
		// Each click advances one of six shades, wrapping with % 6, so six clicks return to the
		// starting shade. Sunny sets the skybox tint to 128/255 grey, and night makes the ocean's
		// top colour fully transparent.
		for (int i = 1; i <= 6; i++)
		{
			env.SendMessage("OnClick");
			Assert.Equal(shades[(first + i) % 6], env.dispName.text);
			if (env.dispName.text == "sunny")
				Assert.Equal(new Color(128 / 255f, 128 / 255f, 128 / 255f, 1), env.matSkybox.GetColor("_Tint"));
			if (env.dispName.text == "night")
				Assert.Equal(0f, env.matOcean.GetColor("_TopColor").a);
		}
	}

	[Fact]
	public void AimBoxNamesATargetInsideItAndAClickMovesTheNpcToWhatItHits()
	{
		Boot("ShipLevel");
		// After the intro's fly-through.
		Engine.Run(3.5f);
		Transform cam = Camera.main.transform;
		RectScript rect = Find<RectScript>();
		// A cube 50 units in front of the camera gets one box label. Moving it 40 units to the
		// right changes the label.
		rect.cubePos = new GameObject("Cube");
		rect.cubePos.transform.position = cam.position + cam.forward * 50;
		Engine.Step();
		Assert.Contains(GUI.Calls, c => c.control == "Box" && c.text == "Box In Rect");
		rect.cubePos.transform.position += cam.right * 40;
		Engine.Step();
		Assert.Contains(GUI.Calls, c => c.control == "Box" && c.text == "This is a title");

		NavMeshAgent npc = GameObject.Find("NPC").GetComponent<NavMeshAgent>();
		Vector3 point = Camera.main.WorldToScreenPoint(GameObject.Find("Enemy1").transform.position);
		Ray ray = Camera.main.ScreenPointToRay(point);
		// Tapping the enemy's screen point sends the NPC to the point the ray hits. A near-zero
		// cross product with the ray direction means the destination lies on that ray.
		Press(point.x, point.y, true);
		Press(point.x, point.y, false);
		Assert.NotEqual(Vector3.zero, npc.destination);
		Assert.True(Vector3.Cross(ray.direction, npc.destination - ray.origin).magnitude < 0.01f, npc.destination.ToString());
		Vector3 reached = npc.destination;
		// A tap in the top-left corner hits nothing, so the destination stays the same.
		Press(1, Screen.height - 1, true);
		Press(1, Screen.height - 1, false);
		Assert.Equal(reached, npc.destination);
		// It heads straight there at its speed.
		float left = Vector3.Distance(npc.transform.position, reached);
		// In one second the NPC closes between 3.4 and 3.6 units of the distance.
		Engine.Run(1f);
		Assert.InRange(left - Vector3.Distance(npc.transform.position, reached), 3.4f, 3.6f);
	}
}
