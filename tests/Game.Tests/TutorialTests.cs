using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu guides (before play, after the first game, upgrades, the store's guide), the manager's
/// choice between them, the menu's back button, and the battle guides (gameplay, anti-air and the
/// HUD's dialogs), through the example's scenes.
/// </summary>
public class TutorialTests : GameTest
{
	public TutorialTests()
	{
		StartServer();
		Methods.resumeGame();
		Constants.IsBackAllowed = true;
		Constants.isBackButtonDisabled = false;
		Constants.UpgradeSuggestionType = 1;
		// A guide left midway in another test must not hear this one's turret.
		Tank3DTurretRotationMonitor.OnLeftDone = delegate {};
		Tank3DTurretRotationMonitor.OnRightDone = delegate {};
	}

	static GameObject Obj(string name)
	{
		return GameObject.Find(name) ?? Scenes.FindInactive(name);
	}

	static bool Shown(string name)
	{
		return Obj(name).activeInHierarchy;
	}

	static void Send(string name, string method)
	{
		Obj(name).SendMessage(method);
	}

	static string Text(string name)
	{
		return Obj(name).GetComponent<TextMesh>().text;
	}

	// The menu after the manager's one-frame wait and the chosen guide's Start.
	static MainMenu Menu()
	{
		Load("Menu");
		Engine.Step();
		Engine.Step();
		return Find<MainMenu>();
	}

	// Games played and the menu guides already seen.
	static void Played(int games, bool prePlayDone, bool afterFirstDone = false)
	{
		PreferenceManager.NumberOfTimesGameIsPlayed = games;
		Tank3DMenuTutorialManager.SetPrePlayTutorialDone(prePlayDone ? 1 : 0);
		Tank3DMenuTutorialManager.SetPostGameplayTutorialDone(afterFirstDone ? 1 : 0);
	}

	// The menu guide the manager switched on, or "" for none.
	static string Picked()
	{
		Menu();
		foreach (string guide in new[] { "BeforePlayTutorial", "AfterFirstLevelTutorial", "PostPlayTutorial" })
			if (Shown(guide))
				return guide;
		return "";
	}

	// Runs the scene's seconds in coarser frames and physics steps, as the guides' timers need no
	// finer ones and the stand-in's physics is slow.
	static void Wait(float seconds, float frameTime = 0.1f)
	{
		float frame = Engine.FrameTime, step = Time.fixedDeltaTime;
		Engine.FrameTime = Time.fixedDeltaTime = frameTime;
		try
		{
			Engine.Run(seconds);
		}
		finally
		{
			Engine.FrameTime = frame;
			Time.fixedDeltaTime = step;
		}
	}

	// A finger dragged sideways over the battle screen, as the example's touch command.
	static void Drag(params float[] xs)
	{
		for (int i = 0; i < xs.Length; i++)
		{
			Touch touch = new Touch();
			touch.position = new Vector2(xs[i], 300);
			touch.phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved;
			Input.SetTouches(touch);
			Engine.Step();
		}
		Input.SetTouches();
		Engine.Step();
	}

	[Fact]
	public void BeforePlayGuideFollowsPlayAndLevelOne()
	{
		Load("Boot");
		Engine.Run(0.2f);
		MainMenu menu = Menu();
		Assert.True(Shown("BeforePlayTutorial"));
		Assert.False(Shown("OptionsButton"));
		Send("MainMenu", "OnPlay");
		Assert.Equal(MainMenu.View.Levels, menu.currentView);
		Assert.True(Shown("PlayEnforcer"));
		Send("MainMenu", "OnLevel1");
		Assert.False(Shown("PlayEnforcer"));
		Assert.Equal(1, Constants.Selected_Level);
	}

	[Fact]
	public void BackIsRefusedWhileAMenuGuideRunsAndStepsBackOtherwise()
	{
		int backs = 0;
		Action counter = delegate { backs++; };
		MainMenu.OnBackPressed += counter;
		try
		{
			MainMenu menu = Menu();
			Assert.False(Constants.IsBackAllowed);
			menu.OnPlay();
			menu.OnBack();
			Input.SetKey(KeyCode.Escape, true);
			Engine.Step();
			Input.SetKey(KeyCode.Escape, false);
			Engine.Step();
			Assert.Equal(MainMenu.View.Levels, menu.currentView);
			Assert.Equal(0, backs);

			Played(1, true, true);
			menu = Menu();
			Assert.True(Constants.IsBackAllowed);
			menu.OnPlay();
			Input.SetKey(KeyCode.Escape, true);
			Engine.Step();
			Input.SetKey(KeyCode.Escape, false);
			Engine.Step();
			Assert.Equal(MainMenu.View.Main, menu.currentView);
			Assert.Equal(1, backs);
		}
		finally
		{
			MainMenu.OnBackPressed -= counter;
		}
	}

	[Fact]
	public void AfterFirstGameGuideOpensTheLevelsAndTypesItsTextOnce()
	{
		Played(1, true);
		MainMenu menu = Menu();
		Assert.True(Shown("AfterFirstLevelTutorial"));
		Assert.Equal(MainMenu.View.Levels, menu.currentView);
		Assert.True(Tank3DMenuTutorialManager.IsPostGameplayTutorialDone());
		Engine.Run(0.6f);
		Assert.False(Shown("NextMissionEnforcer"));
		Engine.Run(0.3f);
		Assert.StartsWith("Well d", Text("NextMissionEnforcerText"));

		Assert.Equal("", Picked());
	}

	[Fact]
	public void UpgradeGuideStepsThroughTheStoreToPlay()
	{
		Played(2, true, true);
		ServerPreference.SetCash(1100);
		Menu();
		Assert.True(Shown("PostPlayTutorial"));
		Wait(1.3f);
		Assert.True(Shown("StoreEnforcer"));
		Assert.False(Shown("UpgradePanelDismiss"));

		Send("Store", "OnSelectedGunUpgrade");
		Assert.False(Shown("StoreEnforcer"));
		Assert.True(Shown("UpgradeEnforcer"));
		Send("Store", "upgradeStability");
		Assert.True(Shown("UpgradeConfirmationEnforcer"));
		Send("Store", "OnUpgradeConfirmationYes");
		Assert.False(Shown("UpgradeConfirmationEnforcer"));
		Wait(3.1f);
		Assert.True(Shown("UpgradePanelDismiss"));
		Assert.True(Shown("LevelsEnforcer"));

		Send("MainMenu", "OnPlayFromStorePressed");
		Assert.False(Shown("PostPlayTutorial"));
	}

	[Fact]
	public void ManagerPicksAtMostOneGuideByFlagsPlayCountAndCash()
	{
		// Before the first play wins over the play count.
		Played(1, false);
		Assert.Equal("BeforePlayTutorial", Picked());
		// After the first game it shows only at exactly one game played.
		Played(2, true);
		ServerPreference.SetCash(1099);
		Assert.Equal("", Picked());
		Assert.True(Constants.IsBackAllowed);
		// The upgrade guide needs 1100 cash; its flag is saved only after 3 seconds.
		ServerPreference.SetCash(1100);
		Assert.Equal("PostPlayTutorial", Picked());
		Assert.False(Tank3DMenuTutorialManager.IsPostPlayTutorialDone());
		Wait(3.1f);
		Assert.True(Tank3DMenuTutorialManager.IsPostPlayTutorialDone());
		Assert.Equal("", Picked());
	}

	[Fact]
	public void StoreGuideWaitsForTheGunAndShieldUpgrades()
	{
		Menu();
		Assert.True(Shown("StoreWelcomeDialog"));
		Assert.False(Obj("StoreBackButton").collider.enabled);
		Send("StoreTutorial", "OnWelcomeContinuePressed");
		Send("StoreTutorial", "OnUpgradeGunContinuePressed");
		// Too little cash for the gun upgrade: the guide keeps waiting.
		Send("Store", "onUpgradeGunPressed");
		Assert.True(Shown("UpgradeShipDetailsDialog"));

		ServerPreference.SetCash(700);
		Send("Store", "onUpgradeGunPressed");
		Assert.True(Shown("UpgradeShipSuccessDialog"));
		Send("StoreTutorial", "OnGunUpgradeSuccessContinue");
		Send("StoreTutorial", "OnUpgradeShieldContinuePressed");
		Assert.True(Shown("UpgradeShieldArrow"));
		Send("Store", "upgradeStability");
		Send("Store", "OnUpgradeConfirmationYes");
		Assert.False(Shown("UpgradeShieldArrow"));
		Assert.True(Shown("UpgradeShieldSuccessDialog"));
		Send("StoreTutorial", "OnShieldUpgradeSuccessContinue");
		Send("StoreTutorial", "OnCompleteTutorialContinue");
		Assert.True(PreferenceManager.getStoreTutorialShown());
		Assert.True(Obj("StoreBackButton").collider.enabled);

		Menu();
		Assert.False(Shown("StoreTutorial"));
	}

	[Fact]
	public void GameplayGuideRunsCheckpointTurretFireAndZoomOnce()
	{
		PreferenceManager.setGameTutorialShown();
		Load("ShipLevel");
		Assert.True(Tank3DMenuTutorialManager.IsPrePlayTutorialDone());
		Assert.True(Shown("JoystickArrow"));
		Assert.False(Shown("fireBTN"));
		Assert.False(Shown("ZoomButton"));
		// The trail shows its arrows one by one, the last one too.
		bool lastArrow = false;
		for (int i = 0; i < 60; i++)
		{
			Engine.Step();
			lastArrow |= Shown("Arrow3");
		}
		Assert.True(lastArrow);

		Obj("PlayerShip").transform.position = new Vector3(0, 0, 14);
		Engine.Step();
		Assert.True(Shown("LeftArrow"));
		Assert.False(Shown("Enemy3"));
		Drag(600, 500);
		Assert.False(Shown("LeftArrow"));
		Assert.True(Shown("RightArrow"));
		Assert.False(Shown("fireBTN"));
		Drag(600, 720);
		Assert.False(Shown("RightArrow"));
		Assert.True(Shown("FirePointer"));

		Send("fireBTN", "OnClick");
		Wait(3.1f);
		Send("fireBTN", "OnClick");
		Wait(3.1f);
		Assert.True(Obj("Enemy1").GetComponent<HealthController>().health <= 0);
		Assert.True(Shown("ZoomButton"));
		Assert.True(Shown("ZoomArrow"));
		Send("ZoomButton", "OnClick");
		Assert.False(Shown("ZoomArrow"));

		Obj("Enemy2").GetComponent<HealthController>().getHitWithDamage(1e6f);
		Wait(2.1f);
		Assert.True(Shown("Enemy3"));
		Obj("Enemy3").GetComponent<HealthController>().getHitWithDamage(1e6f);
		Wait(2.1f);
		Assert.False(Shown("GuidePanel"));

		Load("ShipLevel");
		Assert.False(Shown("GamePlayTutorial"));
		Assert.True(Shown("fireBTN"));
	}

	[Fact]
	public void GameplayGuideShowsTheFirstEnemyAtCheckpointOneBeforeTheTurretDrill()
	{
		PreferenceManager.setGameTutorialShown();
		Load("ShipLevel");
		// As in the first battle's scene, the guide shows the first enemy itself.
		Obj("Enemy1").SetActive(false);
		Obj("PlayerShip").transform.position = new Vector3(0, 0, 14);
		Engine.Step();
		Obj("PlayerShip").transform.position = new Vector3(0, 0, 34);
		Engine.Step();
		Assert.True(Shown("Enemy1"));
	}

	[Fact]
	public void GameplayGuideReportsTheFirstKillOnceAfterTheTurretDrill()
	{
		PreferenceManager.setGameTutorialShown();
		Load("ShipLevel");
		Obj("PlayerShip").transform.position = new Vector3(0, 0, 14);
		Engine.Step();
		Drag(600, 500);
		Drag(600, 720);
		Obj("PlayerShip").transform.position = new Vector3(0, 0, 34);
		Engine.Step();
		Obj("Enemy1").GetComponent<HealthController>().getHitWithDamage(1e6f);
		Assert.Equal(1, Count(Logged(() => Wait(2.1f)), "newEvent(Welcome:Play:Joystick:FireShip1)"));
	}

	[Fact]
	public void AntiAirGuideAsksForGuidedMissilesThenTheAirStrikeOnce()
	{
		PreferenceManager.setGameTutorialShown();
		Load("ShipLevel");
		Assert.True(Shown("GuidedPointer"));
		Assert.False(Shown("AircraftBTN"));
		Send("fireGuidedBTN", "OnClick");
		Assert.False(Shown("GuidedPointer"));
		Wait(5.1f, 0.5f);
		Assert.True(Shown("AirStrikePointer"));
		Assert.True(Shown("AircraftBTN"));
		Send("AircraftBTN", "OnClick");
		Assert.False(Shown("AntiAirTutorial"));
		Assert.True(Tank3DMenuTutorialManager.IsAirstrikeTutorialDone());

		Load("ShipLevel");
		Assert.False(Shown("AntiAirTutorial"));
		Assert.True(Shown("AircraftBTN"));
	}

	[Fact]
	public void HudDialogsFollowTheShieldAndRefillPressesOnce()
	{
		Load("ShipLevel");
		Assert.True(Shown("HudTutorial"));
		// The shield and refills are locked until their step, so an early press cannot stall it.
		Assert.False(Obj("ShieldPowerButton").collider.enabled);
		Assert.False(Obj("PowerRefillButton").collider.enabled);
		Wait(5.1f, 0.5f);
		Assert.True(Shown("AirstrikeDialog"));
		Assert.Equal(0f, Time.timeScale);
		Send("HudTutorial", "OnAirstrikeContinuePressed");
		Assert.True(Shown("AirstrikeArrow"));
		Assert.True(Obj("ShieldPowerButton").collider.enabled);
		Send("ShieldPowerButton", "OnClick");
		Assert.False(Shown("AirstrikeArrow"));
		Assert.Equal(1f, Time.timeScale);

		Wait(8.1f, 0.5f);
		Assert.True(Shown("RefillDialog"));
		Send("HudTutorial", "OnRefillContinuePressed");
		Send("PowerRefillButton", "OnClick");
		Assert.False(Shown("RefillArrow"));
		Wait(10.1f, 0.5f);
		Assert.True(Shown("InstructionArrow"));
		Send("HudTutorial", "OnRojerThat");
		Wait(3.1f, 0.5f);
		Assert.True(Shown("TutorialCompleteDialog"));
		Assert.True(PreferenceManager.getGameTutorialShowin());
		Send("HudTutorial", "onTutorialContinuePressed");
		Assert.False(Shown("HudTutorial"));

		// Once shown, the dialogs stay off and the HUD no longer reports the shield.
		int shields = 0;
		Action counter = delegate { shields++; };
		HudScript.OnShieldPressed += counter;
		try
		{
			Load("ShipLevel");
			Assert.False(Shown("HudTutorial"));
			Send("HUD", "OnInvulPressed");
			Assert.Equal(0, shields);
		}
		finally
		{
			HudScript.OnShieldPressed -= counter;
		}
	}
}
