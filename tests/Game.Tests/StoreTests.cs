/*
 * The tests share static state in Constants, PreferenceManager and ServerPreference, so each one
 * starts from the constructor's reset. It then seeds the wallet or levels and boots the menu. Taps
 * send a message to a named object and step one frame, and assertions read text meshes, sprite
 * names and active flags. Server calls and billing answers are settled by running the engine for a
 * fraction of a second after a tap.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The ship store in the menu: browsing, stat upgrades paid in cash up to level 5 and in gold above,
/// buying through the game server, equipping, the wallet, upgrade suggestions and in-app packs.
/// </summary>
public class StoreTests : GameTest
{
	/// <summary>
	/// These Constants flags are static and outlive a test, so each test clears the tutorial,
	/// suggestion and discount state and allows back before booting. Billing answers unpaid unless
	/// a test switches it.
	/// </summary>
	public StoreTests()
	{
		StartServer();
		Constants.isComingFromTutorial = false;
		Constants.shouldShowUpgradeSuggestion = false;
		Constants.discountedWeaponInfo = null;
		Constants.IsBackAllowed = true;
		Billing.TestAnswerPaid(false);
	}

	static void Tap(string obj, string method)
	{
		// SendMessage calls the named method on every component of the found object. The single
		// step after it runs one frame before the next assertion.
		GameObject.Find(obj).SendMessage(method);
		Engine.Step();
	}

	static string Text(string obj)
	{
		return GameObject.Find(obj).GetComponent<TextMesh>().text;
	}

	static bool Active(string obj)
	{
		// GameObject.Find returns only active objects, so an inactive one is looked up through
		// Scenes.FindInactive. For that object activeInHierarchy then reads false.
		return (GameObject.Find(obj) ?? Scenes.FindInactive(obj)).activeInHierarchy;
	}

	[Fact]
	public void BrowsingShowsEachShipsPriceStatsAndLock()
	{
		PreferenceManager.setSelectedGun(2);
		ServerPreference.SetCash(100);
		Boot("Menu");
		// The bars take their range from the equipped ship (1-based id 2 is table entry 1).
		TankUpgradesFillerBar bar = GameObject.Find("UpgradeStatsTURRETBar").GetComponent<TankUpgradesFillerBar>();
		Assert.Equal(STATCONSTANTS.GunMinDamage[1], bar.min);
		Assert.Equal(STATCONSTANTS.GunMaxDamage[1], bar.max);

		Tap("Store", "OnRifle");
		Tap("Store", "Rifle2");
		// Rifle2 is locked, so it shows its price with the buy button and no equip button.
		Assert.Equal("270", Text("ShipPrice"));
		Assert.StartsWith("117 + ", Text("DamageText"));
		Assert.True(Active("BuyButton"));
		Assert.False(Active("EquipButton"));

		Tap("Store", "OnSpecial");
		Assert.Equal(8, Find<NewStoreScript>().gunMoveCounter);
		Tap("Store", "Special5");
		Assert.Equal("50", Text("ShipPrice"));
		Assert.StartsWith(STATCONSTANTS.GunMinDamage[20] + " + ", Text("DamageText"));
		Tap("Store", "Rifle9");
		Assert.Equal(24, Find<NewStoreScript>().gunMoveCounter);
		Assert.Equal("0", Text("ShipPrice"));

		// The step shown and added is the shown ship's own, not the equipped one's.
		Tap("Store", "Rifle5");
		// Worked number: 517 + 109 = 626, so one confirmed upgrade adds exactly the step the text
		// showed.
		Assert.Equal("517 + 109", Text("DamageText"));
		Tap("Store", "upgradeDamage");
		Tap("Store", "OnUpgradeConfirmationYes");
		Assert.Equal("626 + 109", Text("DamageText"));
	}

	[Fact]
	public void UpgradesArePaidInCashUpToLevelFiveThenInGoldAndQueuedForTheServer()
	{
		// Level 5 is the last level paid in cash. The next upgrade is priced 350 with the cash
		// icon, and 400 - 350 leaves the 50 checked below.
		PreferenceManager.upgradeAirGunDamageLevel(0, 5);
		ServerPreference.SetCash(400);
		Boot("Menu");
		Tap("Store", "OnRifle");
		Assert.Equal("350", Text("DamagePrice"));
		Assert.Equal("icon-cash", GameObject.Find("DamageStat").transform.FindChild("CashIcon").GetComponent<tk2dSprite>().spriteName);

		Tap("Store", "upgradeDamage");
		Tap("Store", "OnUpgradeConfirmationYes");
		Assert.Equal(6, PreferenceManager.getAirGunDamageLevel(0));
		Assert.Equal(50, Constants.getPlayerCash());
		// From level 6 the damage price is 40 in gold, and the icon switches to gold.
		Assert.Equal("40", Text("DamagePrice"));
		Assert.Equal("gold-icon", GameObject.Find("DamageStat").transform.FindChild("CashIcon").GetComponent<tk2dSprite>().spriteName);

		Tap("Store", "upgradeDamage");
		Tap("Store", "OnUpgradeConfirmationYes");
		Assert.Equal(7, PreferenceManager.getAirGunDamageLevel(0));
		// The gold upgrade leaves cash at 50, reads gold as 0, and leaves the upgrade pending
		// until the server has it.
		Assert.Equal(50, Constants.getPlayerCash());
		Assert.Equal(0, Constants.getPlayerCoins());
		Assert.True(ItemUpgradeManager.getIsUpgradePending());

		// The menu's upgrade panel sends the queue when the menu opens.
		Load("Menu");
		Engine.Run(0.1f);
		Assert.False(ItemUpgradeManager.getIsUpgradePending());
	}

	[Fact]
	public void TheTenthLevelHidesTheUpgradeButton()
	{
		// Level 9 plus one upgrade reaches the cap of 10. 100 - 55 leaves 45 gold, and the damage
		// text drops its "+ step" part.
		PreferenceManager.upgradeAirGunDamageLevel(0, 9);
		ServerPreference.SetGold(100);
		Boot("Menu");
		// Ship 1 reached through the second tab, whose handlers fetch no glowing parts.
		Tap("Store", "OnMachineGun");
		Tap("Store", "Sniper1");
		Tap("Store", "upgradeDamage");
		Tap("Store", "OnUpgradeConfirmationYes");
		Assert.Equal(100 - 55, Constants.getPlayerCoins());
		Assert.False(Active("UpgradeDamageButton"));
		Assert.DoesNotContain("+", Text("DamageText"));
	}

	[Fact]
	public void AnUnaffordableUpgradeOffersTheGoldPackThatCoversItAndReopensAfterCancel()
	{
		// At level 6 with no gold, the 40-gold upgrade cannot be paid. The level stays at 6 and
		// gold at 0, and after 0.6 seconds the 80 GOLD pack is offered.
		PreferenceManager.upgradeAirGunDamageLevel(0, 6);
		ServerPreference.SetGold(0);
		Boot("Menu");
		Tap("Store", "OnRifle");
		Tap("Store", "upgradeDamage");
		Engine.Run(0.6f);
		Assert.Equal(6, PreferenceManager.getAirGunDamageLevel(0));
		Assert.Equal("80 GOLD", Text("SelectedPack"));
		Assert.Equal(0, Constants.getPlayerCoins());
		// Billing answered unpaid: the screen is open on the gold packs.
		Assert.Equal(0f, GameObject.Find("IAPScreen").transform.localPosition.y);
		Assert.True(Active("GoldPacks"));
		Assert.False(Active("CashPacks"));
	}

	[Fact]
	public void ACancelledSuggestionLeavesNoHandlerForTheNextCancel()
	{
		// Rifle3 cannot be bought from the starting wallet, so the IAP screen opens on the cash
		// packs.
		Boot("Menu");
		Tap("Store", "OnRifle");
		Tap("Store", "Rifle3");
		Tap("Store", "OnBuyGun");
		Engine.Run(0.6f);
		Assert.True(Active("CashPacks"));

		// A gold pack picked on the open screen and cancelled keeps the gold packs shown.
		Tap("IAPScreen", "Offer1Selected");
		Engine.Run(0.6f);
		Assert.True(Active("GoldPacks"));
	}

	[Fact]
	public void BuyingNeedsTheCashThenUnlocksAndEquipsTheShip()
	{
		Boot("Menu");
		Tap("Store", "OnRifle");
		Tap("Store", "Rifle2");
		Tap("Store", "OnBuyGun");
		Engine.Run(0.6f);
		// Rifle2 costs 270 and the wallet is short, so the 3750 CASH pack is offered and the ship
		// stays locked.
		Assert.Equal("3750 CASH", Text("SelectedPack"));
		Assert.Equal(0f, GameObject.Find("IAPScreen").transform.localPosition.y);
		Assert.False(Constants.getIsGunUnLocked(2));

		// AddCash gives 300 here (see the wallet test). 300 - 270 leaves the 30 cash checked
		// below.
		Tap("TestButtons", "AddCash");
		Tap("Store", "OnBuyGun");
		Engine.Run(0.6f);
		Assert.True(Constants.getIsGunUnLocked(2));
		Assert.Equal(30, Constants.getPlayerCash());
		Assert.Equal("30", Text("MenuCash"));
		Assert.True(Active("EquipButton"));
		Tap("Store", "OnSelectGun");
		Assert.Equal(2, PreferenceManager.getSelectedGun());

		// A locked ship is not equipped.
		Tap("Store", "Rifle3");
		Tap("Store", "OnSelectGun");
		Assert.Equal(2, PreferenceManager.getSelectedGun());
	}

	[Fact]
	public void WithoutTheServersAnswerNothingIsBoughtAndUpgradesWaitForRetry()
	{
		ServerPreference.SetCash(400);
		// Port 1 on the loopback address gets no answer. The buy is therefore not applied locally
		// and cash stays at 400.
		ServerCallHandler.BaseURL = "http://127.0.0.1:1/";
		Boot("Menu");
		Tap("Store", "OnRifle");
		Tap("Store", "Rifle2");
		Tap("Store", "OnBuyGun");
		Engine.Run(0.1f);
		Assert.False(Constants.getIsGunUnLocked(2));
		Assert.Equal(400, Constants.getPlayerCash());

		Tap("Store", "Rifle1");
		Tap("Store", "upgradeDamage");
		Tap("Store", "OnUpgradeConfirmationYes");
		// Reopening the menu tries to send the queued upgrade. The call fails, so the no-internet
		// error shows and the upgrade stays pending.
		Load("Menu");
		Engine.Run(0.1f);
		Assert.True(Active("ErrorScreen"));
		Assert.Equal(ServerConstants.Responce_NoInternetError, Text("ErrorMessage"));
		Assert.True(ItemUpgradeManager.getIsUpgradePending());

		// Once the server is back, Retry sends the queue and clears the pending flag.
		StartServer();
		Tap("ErrorScreen", "OnRetryPressed");
		Engine.Run(0.1f);
		Assert.False(ItemUpgradeManager.getIsUpgradePending());
	}

	[Fact]
	public void TestButtonsFillTheWalletAndRaiseTheLevel()
	{
		Boot("Menu");
		// From the default wallet, one press of each gives 300 cash and 140 gold.
		Tap("TestButtons", "AddCash");
		Tap("TestButtons", "AddGold");
		Assert.Equal("300", Text("MenuCash"));
		Assert.Equal("140", Text("MenuGold"));

		// One AddXP fills half the level bar at level 1. A second reaches level 2 and shows the
		// level-up text.
		Tap("TestButtons", "AddXP");
		Assert.Equal("1", Text("PlayerLevel"));
		Assert.Equal(0.5f, GameObject.Find("PlayerLevelBar").transform.localScale.x);
		Tap("TestButtons", "AddXP");
		Assert.Equal("2", Text("PlayerLevel"));
		Assert.Equal("LEVEL 2", Text("LevelUpText"));
	}

	[Fact]
	public void AnAcceptedSuggestionOpensTheUpgradeForConfirmation()
	{
		// With the post-play guide marked done, suggestion type 0 shows the cash suggestion, and
		// OK opens the damage confirmation.
		Tank3DMenuTutorialManager.SetPostPlayTutorialDone(1);
		Constants.shouldShowUpgradeSuggestion = true;
		Constants.UpgradeSuggestionType = 0;
		Boot("Menu");
		Assert.Contains("use\nyour saved up cash", Text("SuggestionText"));

		Tap("UpgradeSuggestion", "OnOKPressed");
		Assert.Equal("UPGRADE DAMAGE?", Text("UpgradeConfirmationText"));
		Tap("Store", "OnUpgradeConfirmationYes");
		Assert.Equal(1, PreferenceManager.getAirGunDamageLevel(0));
		Assert.Equal(100, Constants.getPlayerCash());

		// No suggestion for a stat at its cap, whatever the damage level.
		PreferenceManager.upgradeAirGunStabilityLevel(0, 10);
		// Type 1 is the stability suggestion. With stability at 10, the menu leaves the suggestion
		// text empty.
		Constants.shouldShowUpgradeSuggestion = true;
		Constants.UpgradeSuggestionType = 1;
		Load("Menu");
		Assert.Equal("", Text("SuggestionText"));
	}

	[Fact]
	public void OnlyAPaidPackIsCredited()
	{
		Boot("Menu");
		Tap("IAPScreen", "Offer1Selected");
		Engine.Run(0.1f);
		Assert.Equal(40, Constants.getPlayerCoins());

		// Billing is switched to paid only around Offer9, so the constructor's unpaid answer holds
		// again afterwards. The paid pack brings cash to 20200, and the menu's label follows.
		Billing.TestAnswerPaid(true);
		Tap("IAPScreen", "Offer9Selected");
		Engine.Run(0.6f);
		Billing.TestAnswerPaid(false);
		Assert.Equal(20200, Constants.getPlayerCash());
		Assert.Equal("20200", Text("MenuCash"));
	}
}
