using System;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Energy, the health pool and the timers, run from the boot scene's managers as the menu and the
/// battle use them.
/// </summary>
public class EnergyTests : GameTest
{
	// The app was closed that many seconds ago (PreferenceManager's close time key, in ticks).
	static void ClosedSecondsAgo(double seconds)
	{
		PlayerPrefs.SetString("GAME_CLOSE_TIME", DateTime.Now.AddSeconds(-seconds).Ticks.ToString());
	}

	[Fact]
	public void MenuEnergyBarFollowsTheRefillWithPlayTime()
	{
		PreferenceManager.setEnergyValue(0.5f);
		Boot("Menu");
		EnergyBar bar = Find<EnergyBar>();

		Engine.Run(1.5f);

		// 600 s fill 100, so 1.5 s add 0.25.
		Assert.InRange(EnergyManager.EnergyValue, 50.2f, 50.35f);
		Assert.Equal(EnergyManager.EnergyValue, bar.value);
		Assert.InRange(bar.transform.localScale.x, 0.5f, 0.7f);
		Assert.True(EnergyManager.HasEnoughEnergyToPlay());
	}

	[Fact]
	public void TimeTillNextEnergyIsWhatIsLeftOfTheCurrentUnit()
	{
		Boot("Menu");
		// 600 s fill 100, so 6 s a unit: half of the 44th unit is left.
		EnergyManager.SetEnergyValues(43.5f);
		Assert.InRange(EnergyManager.TimeTillNextEnergy, 2.99f, 3.01f);
	}

	[Fact]
	public void ResumeAddsTheOfflineTimeCappedAtFull()
	{
		PreferenceManager.setEnergyValue(0.5f);
		Boot("Menu");

		Engine.Pause(true);
		Assert.NotEqual(DateTime.MinValue, PreferenceManager.getGameCloseTime());
		ClosedSecondsAgo(60);
		Engine.Pause(false);
		Assert.InRange(EnergyManager.EnergyValue, 59.9f, 60.2f);

		Engine.Pause(true);
		ClosedSecondsAgo(3600);
		Engine.Pause(false);
		Assert.Equal(100f, EnergyManager.EnergyValue);
	}

	[Fact]
	public void QuitSavesTheEnergyAndSchedulesTheFullTankNotice()
	{
		PreferenceManager.setEnergyValue(0.25f);
		Boot("Menu");

		Engine.Quit();

		// Three quarters of 600 s are left.
		Assert.InRange(PushNotifications.LastDelayMs, 449000, 450000);
		Assert.InRange(PreferenceManager.getEnergyValue(), 0.25f, 0.251f);
		Assert.NotEqual(DateTime.MinValue, PreferenceManager.getGameCloseTime());
	}

	[Fact]
	public void RetryAfterABattleSpendsOneLevelOfEnergy()
	{
		StartServer();
		Boot("ShipLevel");
		Find<HudScript>().gameOver();
		Engine.Run(0.1f);
		float before = EnergyManager.EnergyValue;

		Find<LevelWinFail>().OnRetry();
		Engine.Run(0.1f);

		Assert.InRange(before - EnergyManager.EnergyValue, 9.9f, 10f);
		Assert.Equal("ShipLevel", SwitchScreenScript.Target);
	}

	[Fact]
	public void PlayIsRefusedWithOnlyOneLevelOfEnergy()
	{
		StartServer();
		Boot("ShipLevel");
		Find<HudScript>().gameOver();
		Engine.Run(0.1f);

		// Exactly one level's cost is not enough: the retry goes back to the menu unpaid.
		EnergyManager.SetEnergyValues(10);
		Find<LevelWinFail>().OnRetry();
		Assert.Equal("Menu", SwitchScreenScript.Target);
		Assert.Equal(10f, EnergyManager.EnergyValue);

		Load("Menu");
		EnergyManager.SetEnergyValues(10);
		Find<MainMenu>().SendMessage("OnLevel1");
		Engine.Run(0.1f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Scenes.FindInactive("ErrorScreen").activeSelf);
		Assert.InRange(EnergyManager.EnergyValue, 10f, 10.1f);
	}

	[Fact]
	public void PlayFromTheStoreChecksTheFuelStartsTheMissionAndSpendsOneLevel()
	{
		StartServer();
		Boot("Menu");
		MainMenu menu = Find<MainMenu>();
		EnergyManager.SetEnergyValues(10);
		menu.OnUpgrade();
		menu.OnPlayFromStorePressed();
		Engine.Run(0.1f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Scenes.FindInactive("ErrorScreen").activeSelf);

		EnergyManager.SetEnergyValues(20);
		menu.OnPlayFromStorePressed();
		Engine.Run(0.1f);
		Assert.InRange(EnergyManager.EnergyValue, 10f, 10.1f);
		Assert.Equal("ShipLevel", SwitchScreenScript.Target);
	}

	[Fact]
	public void HealthPoolRefillsUpToFullAndIsSetFilledAndDeducted()
	{
		Load("Boot");

		// 100 points at 0.01 s each: full in 1 s.
		HealthManager.SetHealthValues(50, 100, 0.01f);
		Engine.Run(0.2f);
		Assert.InRange(HealthManager.HealthValue, 69.9f, 70.1f);
		Engine.Run(0.5f);
		Assert.Equal(100f, HealthManager.HealthValue);

		Assert.False(HealthManager.DeductHealth(30));
		Engine.Step();
		Assert.InRange(HealthManager.HealthValue, 71.9f, 72.1f);

		HealthManager.FillHealth();
		Assert.Equal(1f, HealthManager.HealthPercentage);
	}

	[Fact]
	public void DeductionThatEmptiesTheHealthPoolStaysEmpty()
	{
		Load("Boot");
		HealthManager.SetHealthValues(50, 100, 0.1f);

		Assert.True(HealthManager.DeductHealth(80));
		Engine.Step();

		// One frame refills 0.2 points, not the 50 there were.
		Assert.InRange(HealthManager.HealthValue, 0f, 0.3f);
	}

	[Fact]
	public void GenericTimerKeepsCountingAcrossPauseAndTheStopwatchTimes()
	{
		GameObject go = new GameObject("Timers");
		GenericTimer timer = go.AddComponent<GenericTimer>();
		timer.ID = "upgrade";
		Timer stopwatch = go.AddComponent<Timer>();
		Engine.Run(3f);
		System.Diagnostics.Stopwatch outside = System.Diagnostics.Stopwatch.StartNew();
		stopwatch.startTime();

		// 3 s played and 60 s away of 600 s: 10.5 of 100.
		Engine.Pause(true);
		Assert.InRange(PreferenceManager.getGenericTimerValue("upgrade"), 0.0049f, 0.0051f);
		ClosedSecondsAgo(60);
		Engine.Pause(false);
		Assert.InRange(timer.TimerValue, 10.4f, 10.6f);

		timer.FillTimer();
		Assert.Equal(0f, timer.RemainingSeconds);
		Assert.Equal(1f, PreferenceManager.getGenericTimerValue("upgrade"));

		// Whole seconds: the half second slept rounds up to one, and no more than the time that passed.
		Thread.Sleep(520);
		float seconds = stopwatch.stopTime();
		outside.Stop();
		Assert.Equal(Mathf.Round(seconds), seconds);
		Assert.InRange(seconds, 1f, Mathf.Round((float)outside.Elapsed.TotalSeconds));
	}
}
