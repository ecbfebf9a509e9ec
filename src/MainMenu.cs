using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Controller of the menu screen. It slides between the main section, the levels list and the
/// store, starts levels, shows the wallet and the player's level, and raises the events that the
/// menu tutorials follow. Its button handlers (OnPlay, OnLevel1, OnUpgrade, OnBack,
/// OnPlayFromStorePressed) are reached by the buttons' messages.
/// </summary>
public class MainMenu : MonoBehaviour
{
	public enum View
	{
		Main, Levels, Store, StoreCategory, StoreItem, Upgrade
	}

	public static event Action OnPlayPressed;
	public static event Action OnLevel1Pressed;
	public static event Action OnUpgradePressedEvent;
	public static event Action OnBackPressed;
	public static event Action OnPlayFromStore;

	// Set by Tank3DMenuTutorialManager before it picks a menu tutorial.
	public static bool IsTutorialAllowed = true;

	const string BATTLE_SCENE = "ShipLevel";
	const string NOT_ENOUGH_ENERGY = "Not enough fuel to start the mission. Wait for your tanks to refill.";
	const float LEVEL_UP_SHOW_TIME = 2.5f;

	// Sections, each shown at position 0 and hidden at position 1.
	public AnimateTweenUsingPositionArray mainSection;
	public AnimateTweenUsingPositionArray levelsSection;
	public AnimateTweenUsingPositionArray storeSection;

	public NewStoreScript store;
	// The store's camera (with an AnimateTweenUsingPositionArray); the store moves it to each ship.
	public GameObject storeCamera;

	public TextMesh txtCash;
	public TextMesh txtGold;
	public TextMesh levelNumber;
	public Transform levelBar;
	public AnimateTweenUsingPositionArray levelUpPopup;
	public TextMesh levelUpText;

	public AnimateTweenUsingPositionArray connectingScreen;
	public TextMesh connectingText;
	public ErrorScreenHandler errorScreen;

	// The player's tier on the monthly leaderboard.
	public TextMesh leaderboardPosition;
	// Shown while the ship on screen in the store is the equipped one.
	public GameObject equippedMark;
	// The flame effect drawing the eye to the play button.
	public GameObject playButtonFire;
	// The rate-us panel, shown as the menu starts until the player rates or declines for good.
	public AnimateTweenUsingPositionArray rateUs;

	public View currentView = View.Main;
	// True while the store's in-app purchase screen is open.
	public bool isIAPView = false;

	bool ignoreInput = false;

	void OnEnable()
	{
		NewStoreScript.OnStorePlayPressed += OnStorePlay;
	}

	void OnDisable()
	{
		NewStoreScript.OnStorePlayPressed -= OnStorePlay;
	}

	// Also on a menu that is switched off (the battle's store has one): its texts show the wallet.
	void Awake()
	{
		reloadCash();
	}

	void Start()
	{
		Constants.Current_Scene = Constants.Android_Scene.MENU;
		int level = ShowLevel();
		if (!PreferenceManager.HasRatedUs)
			rateUs.MoveToPostion(0);
		if (Constants.ShouldShowLevelUp)
		{
			Constants.ShouldShowLevelUp = false;
			ShowLevelUpPublic(level);
		}
	}

	void Update()
	{
		// The device's back key; GameState handles it only in battle.
		if ((Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.P)) && !Constants.isBackButtonDisabled)
			OnBack();
	}

	#region Buttons

	// Play: opens the levels list.
	public void OnPlay()
	{
		if (ignoreInput)
			return;
		if (OnPlayPressed != null)
			OnPlayPressed();
		GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu");
		MoveToLevelsSection();
	}

	public void OnLevel1()
	{
		if (ignoreInput)
			return;
		if (OnLevel1Pressed != null)
			OnLevel1Pressed();
		PlayLevel(1);
	}

	// Upgrade: opens the store on the equipped ship.
	public void OnUpgrade()
	{
		if (ignoreInput)
			return;
		if (OnUpgradePressedEvent != null)
			OnUpgradePressedEvent();
		GAManager.LogDesignEvent("MainMenuScreen:UpgradeButtonMainMenu");
		OpenStoreAtSelectedShip();
	}

	/// <summary>
	/// Steps back one screen: closes the purchase screen or the upgrade buttons, or returns to the
	/// main section. Does nothing while Constants.IsBackAllowed is false (a menu tutorial runs).
	/// </summary>
	public void OnBack()
	{
		if (ignoreInput || !Constants.IsBackAllowed)
			return;
		if (OnBackPressed != null)
			OnBackPressed();

		if (isIAPView)
		{
			isIAPView = false;
			store.IAPScreen.MoveToPostion(1);
		}
		else if (currentView == View.Upgrade)
		{
			store.resetUpgradeButtonsPanel();
			currentView = View.StoreItem;
		}
		else if (currentView != View.Main)
		{
			ShowMainSection();
		}
	}

	// The store's play button when the store was opened from the menu: the level starts as from
	// the level buttons.
	public void OnPlayFromStorePressed()
	{
		if (ignoreInput)
			return;
		if (OnPlayFromStore != null)
			OnPlayFromStore();
		PlayLevel(Constants.Selected_Level);
	}

	#endregion

	// The store raises OnStorePlayPressed before it loads the loading scene: the battle is the
	// scene to load.
	void OnStorePlay()
	{
		Constants.StoreFromMenu = true;
		SwitchScreenScript.Target = BATTLE_SCENE;
		if (OnPlayFromStore != null)
			OnPlayFromStore();
	}

	/// <summary>
	/// Starts a level: the server is told the mission starts (it refuses without enough energy),
	/// then the energy is spent and the battle loaded.
	/// </summary>
	public void PlayLevel(int level)
	{
		Constants.Selected_Level = level;
		if (!EnergyManager.HasEnoughEnergyToPlay())
		{
			errorScreen.ShowErrorScreen(NOT_ENOUGH_ENERGY, delegate() { PlayLevel(level); });
			return;
		}

		ServerCallHandler.SyncMissionStart(this, EnergyManager.EnergyValue, HealthManager.HealthValue, 3f, ServerConstants.SyncMissionStartStatus_DeductEnergy, level, delegate(ServerConstants.ResponceStatusCodes code, string msg) {
			HideConnectingScreen();
			switch (code)
			{
			case ServerConstants.ResponceStatusCodes.Success:
				EnergyManager.UseEnergy();
				Constants.Bullet_Fired = 0;
				GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:Mission" + level);
				Constants.Current_Scene = Constants.Android_Scene.LOADING;
				SwitchScreenScript.Target = BATTLE_SCENE;
				Application.LoadLevel("LoadingScene");
				break;
			case ServerConstants.ResponceStatusCodes.NotEnoughEnergy:
				errorScreen.ShowErrorScreen(NOT_ENOUGH_ENERGY, delegate() { PlayLevel(level); });
				break;
			default:
				errorScreen.ShowErrorScreen(msg, delegate() { PlayLevel(level); });
				break;
			}
		});
		ShowConnectingScreen("Loading");
	}

	#region Sections

	void ShowMainSection()
	{
		levelsSection.MoveToPostion(1);
		storeSection.MoveToPostion(1);
		mainSection.MoveToPostion(0);
		currentView = View.Main;
	}

	public void MoveToLevelsSection()
	{
		mainSection.MoveToPostion(1);
		storeSection.MoveToPostion(1);
		levelsSection.MoveToPostion(0);
		currentView = View.Levels;
	}

	/// <summary>
	/// Called by the store when it is entered: slides the store in and shows the wallet.
	/// </summary>
	public void OnStoreButtonPressed()
	{
		reloadCash();
		isIAPView = false;
		mainSection.MoveToPostion(1);
		levelsSection.MoveToPostion(1);
		storeSection.MoveToPostion(0);
		currentView = View.Store;
	}

	// The store shows a ship.
	public void ItemSelected()
	{
		currentView = View.StoreItem;
	}

	// The store has shown or equipped a ship: marks it if it is the equipped one.
	public void setIsGunSelected()
	{
		equippedMark.SetActive(store.gunMoveCounter + 1 == PreferenceManager.getSelectedGun());
	}

	void OpenStoreAtSelectedShip()
	{
		store.OnRifle(0);
		int gun = PreferenceManager.getSelectedGun();
		if (gun != 1)
			store.SendMessage(ShipHandler(gun));
	}

	// The store's button handler that shows the ship with this 1-based id.
	static string ShipHandler(int gunId)
	{
		if (gunId <= 8)
			return "Rifle" + gunId;
		if (gunId <= 12)
			return "Special" + (gunId - 8);
		if (gunId <= 16)
			return "Sniper" + (gunId - 8);
		if (gunId >= 21 && gunId <= 24)
			return "Special" + (gunId - 16);
		if (gunId == 25)
			return "Rifle9";
		return "Rifle1";
	}

	/// <summary>
	/// Opens the store on the equipped ship at the stat of an upgrade suggestion: type 0 damage,
	/// 1 armor (stability), 2 speed (the store's clip size tab), 3 reload (the store's zoom tab).
	/// The upgrade buttons are opened and, when the player can pay, the upgrade is offered for
	/// confirmation. A tutorial (fromTutorial) only gets the stat shown, since it asks the player
	/// to press the upgrade button.
	/// </summary>
	public void MoveToUpgradeSection(int type, bool hasEnough, bool fromTutorial = false)
	{
		OpenStoreAtSelectedShip();
		currentView = View.Upgrade;
		if (fromTutorial)
		{
			store.SendMessage(UpgradeTab(type));
			return;
		}

		store.resetUpgradeButtonsPanel();
		store.OnSelectedGunUpgrade();
		if (!hasEnough)
		{
			store.SendMessage(UpgradeTab(type));
			return;
		}
		switch (type)
		{
		case 1: store.upgradeStability(); break;
		case 2: store.upgradeClipSize(); break;
		case 3: store.upgradeZoom(); break;
		default: store.upgradeDamage(); break;
		}
	}

	static string UpgradeTab(int type)
	{
		switch (type)
		{
		case 1: return "OnStability";
		case 2: return "OnClipSize";
		case 3: return "OnZoom";
		default: return "OnDamage";
		}
	}

	#endregion

	// Blocks the menu's buttons while a pop-up or confirmation is open.
	public void SetIgnoreInput(bool ignore)
	{
		ignoreInput = ignore;
	}

	// An upgrade was confirmed and paid: the wallet changed.
	public void UpgradeNow()
	{
		reloadCash();
	}

	public void disableFire()
	{
		playButtonFire.SetActive(false);
	}

	public void reloadCash()
	{
		txtCash.text = Constants.getPlayerCash().ToString();
		txtGold.text = Constants.getPlayerCoins().ToString();
	}

	// Shows the player's level and the progress inside it; returns the level.
	int ShowLevel()
	{
		int current = 0;
		int max = 1;
		int level = PreferenceManager.getXP_LEVEL(ref current, ref max);
		levelNumber.text = level.ToString();
		levelBar.localScale = new Vector3((float)current / (float)max, 1, 1);
		return level;
	}

	public void ShowLevelUpPublic(int level)
	{
		levelUpText.text = "LEVEL " + level;
		levelUpPopup.MoveToPostion(0, false, 0, delegate() {
			levelUpPopup.MoveToPostion(1, false, LEVEL_UP_SHOW_TIME);
		});
	}

	#region Connecting screen

	public void ShowConnectingScreen(string msg)
	{
		SetIgnoreInput(true);
		StopCoroutine("AnimateConnecting");
		StartCoroutine("AnimateConnecting", msg);
		connectingScreen.MoveToPostion(0);
	}

	public void HideConnectingScreen()
	{
		StopCoroutine("AnimateConnecting");
		connectingScreen.MoveToPostion(1);
		SetIgnoreInput(false);
	}

	// The message with one, two and three dots in turn, a second each.
	IEnumerator AnimateConnecting(string msg)
	{
		int dots = 1;
		while (true)
		{
			connectingText.text = msg + new string('.', dots);
			dots = dots % 3 + 1;
			yield return new WaitForSeconds(1.0f);
		}
	}

	#endregion

	/// <summary>
	/// Shows the player's tier on the leaderboard: the best tier whose points the player has.
	/// </summary>
	public void SetupTopBarLeaderboardPosition(LeaderBoard board)
	{
		string tier;
		if (board.count >= board.Top1Percent)
			tier = "TOP 1%";
		else if (board.count >= board.Top5Percent)
			tier = "TOP 5%";
		else if (board.count >= board.Top20Percent)
			tier = "TOP 20%";
		else if (board.count >= board.Top50Percent)
			tier = "TOP 50%";
		else
			tier = "BOTTOM 50%";
		leaderboardPosition.text = tier + " (" + board.count.ToString("N0") + ")";
	}
}
