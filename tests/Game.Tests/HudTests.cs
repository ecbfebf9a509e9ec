/*
 * Drives the battle scene through its HUD handlers and checks the HUD, the wallet preferences and
 * the level result screen. Battle is the common entry point: it starts the server, sets the static
 * level, promo and tutorial flags, loads the boot scene and then the battle, and hands back the
 * new HudScript. Ship, Sink and SinkAllEnemies kill through HealthController, and Power reads the
 * power bar. The base class resets the engine and PlayerPrefs before each test, but within a test
 * the wallet, XP and Constants carry over from one Battle call to the next, and the repeat-battle
 * reward checks depend on that.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle HUD (kills, health, wallet, powers, refills, pause, store, game over) and the level
/// result screen, in the example's battle scene after the tutorial battle.
/// </summary>
public class HudTests : GameTest
{
	// Boots, then loads the battle; setup runs between the scene's Awake and its Start.
	static HudScript Battle(Action setup = null)
	{
		// StartServer starts the server only once per run, but it always resets BaseURL, so a test
		// that pointed the game at a dead address is pointed back at the server by the next
		// Battle.
		StartServer();
		Constants.Selected_Level = 3;
		Constants.shouldShowPromoWeapon = false;
		Constants.hasPlayedWithPromo = false;
		// Past the battle's tutorials.
		Methods.resumeGame();
		Tank3DMenuTutorialManager.SetPrePlayTutorialDone(1);
		Tank3DMenuTutorialManager.SetAirstrikeTutorialDone(1);
		// Unlike Boot, this does not walk the boot flow to ServerLogin. It runs only 0.2 s of the
		// boot scene, so its managers exist, and then loads the battle directly.
		Load("Boot");
		Engine.Run(0.2f);
		// Load would run both frames in one call. Splitting them is what lets setup change fields,
		// such as the mission type, before Start reads them.
		Application.LoadLevel("ShipLevel");
		Engine.Step();
		if (setup != null)
			setup();
		Engine.Step();
		return Find<HudScript>();
	}

	static HealthController Ship(string name)
	{
		// GameObject.Find only sees active objects, so asking for a ship that is already gone or
		// inactive makes GetComponent throw here.
		return GameObject.Find(name).GetComponent<HealthController>();
	}

	static void Sink(string name)
	{
		// A single hit of 1e6 sinks any ship these tests name, whatever health it has left.
		Ship(name).getHitWithDamage(1e6f);
	}

	static void SinkAllEnemies()
	{
		// FindObjectsOfType returns an array snapshot, so sinking enemies inside the loop does not
		// disturb the iteration.
		foreach (EnemyScript enemy in UnityEngine.Object.FindObjectsOfType<EnemyScript>())
			enemy.GetComponent<HealthController>().getHitWithDamage(1e6f);
	}

	static float Power(HudScript hud)
	{
		// Costs are subtracted from a float scale, so the bar ends near values like 0.67 rather
		// than exactly on them. Rounding to two places lets 1 → 0.67 → 0.34 → 0.01 compare
		// exactly.
		return (float)Math.Round(hud.PowerBar.transform.localScale.x, 2);
	}

	static string Text(string name)
	{
		return Scenes.FindInactive(name).GetComponent<TextMesh>().text;
	}

	[Fact]
	public void KillCounterAndBarFollowTheKillsWithEscapesOnPointAtoB()
	{
		HudScript hud = Battle();
		// The scene has four enemies, so one kill reads 1/4 and scales the kill bar to 0.25.
		Assert.Equal("0/4", hud.txtEnemyCount.text);
		Sink("Enemy1");
		Assert.Equal("1/4", hud.txtEnemyCount.text);
		Assert.Equal(0.25f, hud.enemiesKilledBar.transform.localScale.x);
		// The escape counter stays hidden unless the mission type is PointAtoB.
		Assert.False(hud.txtEscapeCount.gameObject.activeSelf);

		// The mission type and escape count are changed before Start, so the counter appears; no
		// enemy has escaped yet, so after a kill it reads 0/2.
		hud = Battle(() => { Tank3DLevelController c = Find<Tank3DLevelController>(); c.missionType = LevelData.MissionType.PointAtoB; c.escapeCount = 2; });
		Sink("Enemy2");
		Assert.Equal("Escaped(0/2)", hud.txtEscapeCount.text);
		Assert.True(hud.txtEscapeCount.gameObject.activeSelf);
	}

	[Fact]
	public void HealthBarTakesItsColourAndTheWalletIsShown()
	{
		ServerPreference.SetGold(7);
		ServerPreference.SetCash(250);
		HudScript hud = Battle();
		Assert.Equal("7", hud.txtCoin.text);
		Assert.Equal("250", hud.txtCash.text);

		HealthController ship = Ship("PlayerShip");
		// Half the total health scales the bar to 0.5 and turns it yellow. A further 0.3 leaves
		// 0.2 of the health, which turns it red.
		ship.getHitWithDamage(ship.TotalHealth * 0.5f);
		Assert.Equal(0.5f, hud.HealthBar.transform.localScale.x, 3);
		Assert.Equal(Color.yellow, hud.hBarSprite.color);
		ship.getHitWithDamage(ship.TotalHealth * 0.3f);
		Assert.Equal(Color.red, hud.hBarSprite.color);
	}

	[Fact]
	public void PowersArePaidFromThePoolAndEachIsBlockedWhileItRuns()
	{
		HudScript hud = Battle();
		// A 0.5 s shield ends inside the later 0.6 s run, which is what allows the second
		// purchase.
		Find<PlayerScript>().shieldTime = 0.5f;
		hud.OnInvulPressed();
		// The second press comes while the shield is still running, so it is refused and only one
		// cost is paid: 1 → 0.67.
		hud.OnInvulPressed();
		Assert.Equal(0.67f, Power(hud));
		hud.OnAirStrikePressed();
		// The airstrike behaves the same way: one payment, 0.67 → 0.34, and the jet is active.
		hud.OnAirStrikePressed();
		Assert.Equal(0.34f, Power(hud));
		Assert.True(hud.airstrike.jet.activeSelf);
		hud.OnMinesPressed();
		Assert.Equal(0.01f, Power(hud));
		Assert.NotNull(GameObject.Find("Mine"));
		// Too little power left: nothing happens.
		hud.OnMinesPressed();
		Assert.Equal(0.01f, Power(hud));

		// One coin refills the power to 1. The invulnerability press that follows is refused
		// because the first shield is still running, so the power stays at 1.
		ServerPreference.SetGold(1);
		hud.OnPowerUpBtnPressed();
		hud.OnInvulPressed();
		Assert.Equal(1f, Power(hud));
		// Once the shield is over it can be bought again.
		Engine.Run(0.6f);
		hud.OnInvulPressed();
		Assert.Equal(0.67f, Power(hud));
	}

	[Fact]
	public void PowerCostsFollowTheUpgradeTiers()
	{
		// At these upgrade levels the costs change. Invulnerability takes about 0.66 (1 → 0.34),
		// mines take 0.33 (0.34 → 0.01), and after a refill the airstrike takes about 0.99 (1 →
		// 0.01).
		PlayerPrefs.SetInt("AIRSTRIKE_LEVEL", 13);
		PlayerPrefs.SetInt("INVISIBILITY_LEVEL", 7);
		PlayerPrefs.SetInt("MINES_LEVEL", 6);
		ServerPreference.SetGold(5);
		HudScript hud = Battle();

		hud.OnInvulPressed();
		Assert.Equal(0.34f, Power(hud));
		hud.OnMinesPressed();
		Assert.Equal(0.01f, Power(hud));
		hud.OnPowerUpBtnPressed();
		hud.OnAirStrikePressed();
		Assert.Equal(0.01f, Power(hud));
	}

	[Fact]
	public void RefillsCostOneCoinAndAreRefusedWhenFullOrBroke()
	{
		ServerPreference.SetGold(2);
		HudScript hud = Battle();
		// Health and power are both full, so both refills are refused and the two coins are kept.
		hud.OnHealthBtnPressed();
		hud.OnPowerUpBtnPressed();
		Assert.Equal(2, Constants.getPlayerCoins());

		HealthController ship = Ship("PlayerShip");
		ship.getHitWithDamage(ship.TotalHealth * 0.5f);
		// A refill at half health costs one coin (2 → 1), restores the ship to TotalHealth, and
		// updates the HUD coin label.
		hud.OnHealthBtnPressed();
		Assert.Equal(ship.TotalHealth, ship.health);
		Assert.Equal("1", hud.txtCoin.text);

		ServerPreference.SetGold(0);
		hud.OnInvulPressed();
		// With no gold, the power refill is refused, so the 0.67 left after the shield remains.
		hud.OnPowerUpBtnPressed();
		Assert.Equal(0.67f, Power(hud));
	}

	[Fact]
	public void BackKeyPausesNoResumesAndYesQuitsToTheMenu()
	{
		HudScript hud = Battle();
		// The back key is off during the intro's fly-through.
		Engine.Run(3.5f);
		Input.SetKey(KeyCode.Escape, true);
		Engine.Step();
		Input.SetKey(KeyCode.Escape, false);
		Engine.Step();
		Assert.True(hud.pausePanel.activeSelf);
		Assert.False(hud.hudItems.activeSelf);
		Assert.True(Methods.isPaused());

		Assert.False(hud.aim.activeSelf);
		// While paused, the aim is hidden. Answering no restores the aim and the HUD and sets
		// timeScale back to 1.
		hud.SendMessage("onPauseNo");
		Assert.True(hud.aim.activeSelf);
		Assert.False(hud.pausePanel.activeSelf);
		Assert.True(GameObject.Find("TempUI_1").activeSelf);
		Assert.Equal(1f, Time.timeScale);

		// P opens the same pause as the back key.
		Input.SetKey(KeyCode.P, true);
		Engine.Step();
		Input.SetKey(KeyCode.P, false);
		Engine.Step();
		Assert.True(Methods.isPaused());
		// Answering yes leaves through LoadingScene with Menu as the target and clears the pause.
		hud.SendMessage("onPauseYes");
		Engine.Step();
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Assert.Equal("Menu", SwitchScreenScript.Target);
		Assert.False(Methods.isPaused());
	}

	[Fact]
	public void StoreInBattleResumesWithPowersResetOnPlay()
	{
		ServerPreference.SetCash(250);
		HudScript hud = Battle();
		hud.OnAirStrikePressed();
		// The airstrike is paid before the store opens, so the power reset on play can be seen.
		hud.showStore();
		Assert.True(hud.store.gameObject.activeSelf);
		Assert.Equal(Constants.Android_Scene.STORE, Constants.Current_Scene);
		Assert.Equal("250", GameObject.Find("MenuCash").GetComponent<TextMesh>().text);

		// An upgrade bought here is paid and read again by the battle.
		hud.store.SendMessage("OnRifle");
		hud.store.SendMessage("upgradeDamage");
		hud.store.SendMessage("OnUpgradeConfirmationYes");
		// The damage upgrade takes 100 of the 250 cash.
		Assert.Equal(150, Constants.getPlayerCash());
		// Play reloads the battle. The rocket reads the upgraded damage for gun 0, the scene
		// switches back to gameplay, and the power starts full again despite the earlier
		// airstrike.
		hud.store.SendMessage("onPlayPressed");
		Engine.Step();
		Assert.Equal("ShipLevel", Application.loadedLevelName);
		Assert.Equal(PreferenceManager.getAirGunDamage(0), Find<RocketController>().damage);
		Assert.False(hud.store.gameObject.activeSelf);
		Assert.Equal(Constants.Android_Scene.GAMEPLAY, Constants.Current_Scene);
		Assert.Equal(1f, Power(hud));
		hud.OnAirStrikePressed();
		Assert.Equal(0.67f, Power(hud));
	}

	[Fact]
	public void SinkingShowsTheLossWithThePromoAndPaysCashButNoXPOrGold()
	{
		ServerPreference.SetGold(0);
		ServerPreference.SetCash(0);
		HudScript hud = Battle();
		// The level is changed after the battle has loaded, so the result screen pays rewards for
		// level 10.
		Constants.Selected_Level = 10;
		Sink("Enemy1");
		// The 0.3 s run lets the first kill register before the player's ship sinks.
		Engine.Run(0.3f);
		Sink("PlayerShip");
		Assert.True(hud.promoPanel.activeSelf);
		Assert.True(hud.levelFailComplete.activeSelf);
		Assert.True(Scenes.FindInactive("LoseTitle").activeSelf);

		// The 2.5 s run lets the result reach the server. A loss pays 700 cash but no gold and no
		// XP, and reports the single kill as +1.
		Engine.Run(2.5f);
		Assert.Equal(700, ServerPreference.GetCash());
		Assert.Equal(0, ServerPreference.GetGold());
		Assert.Equal(0, ServerPreference.GetXP());
		Assert.Equal("+1", Text("EarnedKP"));
	}

	[Fact]
	public void WinReportsTheRewardsAndPaysGoldOnlyOnTheFirstWin()
	{
		// A kill in a battle left through the pause menu is not paid again by the next result.
		HudScript hud = Battle();
		Sink("Enemy1");
		Engine.Run(0.3f);
		hud.onBackPause();
		// Leaving through the pause menu drops this battle's kill from the next result.
		hud.onPauseYes();
		ServerPreference.SetGold(0);
		ServerPreference.SetCash(0);
		ServerPreference.SetXP(800);
		// The fresh battle is reported with all four kills. The first win pays 3 gold and 280 XP
		// (800 → 1080), and shows 2800 cash.
		Battle();
		SinkAllEnemies();
		Engine.Run(3.5f);
		Assert.True(Scenes.FindInactive("WinTitle").activeSelf);
		Assert.Equal(3, ServerPreference.GetGold());
		Assert.Equal(1080, ServerPreference.GetXP());
		Assert.Equal("2800", Text("CashReward"));
		Assert.Equal("3", Text("TotalReward"));
		Assert.Equal("4", Text("TotalKP"));

		// A second win of the same level pays the cash again (2800 → 5600) but no gold, so the
		// total reward reads 0.
		Battle();
		SinkAllEnemies();
		Engine.Run(1f);
		Assert.Equal(3, ServerPreference.GetGold());
		Assert.Equal(5600, ServerPreference.GetCash());
		Assert.Equal("0", Text("TotalReward"));

		// The first win raised the player to level 2: the menu pops it up as it starts.
		Load("Menu");
		Engine.Run(0.5f);
		Assert.Equal("LEVEL 2", Text("LevelUpText"));
		Assert.Equal(0f, Scenes.FindInactive("LevelUpPopup").transform.localPosition.y);
	}

	[Fact]
	public void UnansweredResultShowsTheErrorScreenWhoseRetryResends()
	{
		ServerPreference.SetGold(0);
		Battle();
		// Nothing answers on port 1, so the result sync fails, the error screen opens, and no gold
		// is paid.
		ServerCallHandler.BaseURL = "http://127.0.0.1:1/";
		SinkAllEnemies();
		Engine.Run(1f);
		GameObject error = Scenes.FindInactive("ErrorScreen");
		Assert.True(error.activeSelf);
		Assert.Equal(0, ServerPreference.GetGold());

		// StartServer points BaseURL back at the server, so the retry resends the same result and
		// it is paid in full.
		StartServer();
		error.SendMessage("OnRetryPressed");
		Engine.Run(0.5f);
		Assert.Equal(3, ServerPreference.GetGold());
		Assert.Equal("4", Text("TotalKP"));
	}

	[Fact]
	public void ABattleStartsWithCleanDamageCountersAndNextSuggestsArmorAfterHeavyDamage()
	{
		// These counters are deliberately left set; starting the battle must clear them.
		Constants.PlayerWasHeavilyDamaged = true;
		Constants.EnemiesThatTookMoreThanTwoHits = 5;
		PreferenceManager.setGameTutorialShown();
		PreferenceManager.NumberOfTimesTillSuggestion = 0;
		Constants.shouldShowUpgradeSuggestion = false;
		Battle();
		Assert.False(Constants.PlayerWasHeavilyDamaged);
		Assert.Equal(0, Constants.EnemiesThatTookMoreThanTwoHits);

		HealthController ship = Ship("PlayerShip");
		// Losing 80% of the health counts as heavy damage. After the win, Next goes to the menu
		// through LoadingScene and raises the upgrade suggestion of type 1.
		ship.getHitWithDamage(ship.TotalHealth * 0.8f);
		SinkAllEnemies();
		Engine.Run(1f);
		Find<LevelWinFail>().SendMessage("OnNext");
		Engine.Step();
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Assert.Equal("Menu", SwitchScreenScript.Target);
		Assert.True(Constants.shouldShowUpgradeSuggestion);
		Assert.Equal(1, Constants.UpgradeSuggestionType);
	}
}
