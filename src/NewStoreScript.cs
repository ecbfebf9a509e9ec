/*
 * Runs the ship store screen: selecting a ship stores its 0-based index in gunMoveCounter, and
 * UpdateGunsStats and CheckGunStatus then show that ship's four stats, next-step costs and lock
 * state. An upgrade takes three calls that share fields: OnDamage, OnStability, OnZoom or
 * OnClipSize sets UpdateId, RequiredCoins and RquiredCash; OnUpgradeWithCash or OnUpgradeWithCoins
 * checks the balance and either opens the confirmation, recording the currency in isWitchCash, or
 * suggests an in-app pack; OnUpgradeConfirmationYes then applies one step and charges that
 * currency. Buying a ship goes through ServerCallHandler.BuyWeapon, whose success callback unlocks
 * it and deducts the price. Stats, levels, balances and unlock flags are kept in PreferenceManager
 * and Constants.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewStoreScript : MonoBehaviour
{
    /// <summary>
    /// These three events start with an empty delegate, so they can be raised with no subscribers,
    /// while the three events declared further down are null-checked before they are raised.
    /// UpgradeWithCashEvent is raised by both the cash and the coin upgrade paths.
    /// </summary>
    public static event Action UpgradeWithCashEvent = delegate { };
    public static event Action UpgradeWithCashConfirmEvent = delegate { };
    public static event Action UpgradeMainEvent = delegate { };

    public GameObject PlayButton;

    /// <summary>
    /// Balance texts animated by updateCashCoin; each text's current content is the start value of
    /// its animation, so it must parse as an integer.
    /// </summary>
    public TextMesh txtPlayerCash;
    public TextMesh txtPlayerCoins;
    public TextMesh txtGunUpgradeCost;
    public TextMesh txtGunPrice;
    public TextMesh txtGunTitle;
    /// <summary>
    /// checkGunsUnlocked shows selectedSprite when the selected ship matches the stored selection
    /// and lockSprite when the ship is locked; updateReloadProgressBar scales gunUpgradeBarSprite
    /// along x.
    /// </summary>
    public GameObject selectedSprite;
    public GameObject lockSprite;
    public GameObject gunUpgradeBarSprite;

    public GameObject GunUpgradePanel;
    public GameObject GunBuyPanel;

    public GameObject GunsModelParent;
    public GameObject[] GunsModelArray;

    public GameObject CoinBuyPanel;

    /// <summary>
    /// Highlight sprites for tabs and ship slots; each setDown* method turns one entry on and the
    /// rest of its ring off, so DownSprites needs at least 3 entries, DownSpritesUpgrade 4 and the
    /// other three arrays 8.
    /// </summary>
    public GameObject[] DownSprites;
    public GameObject[] DownSpritesUpgrade;
    public GameObject[] DownSpritesRifle;
    public GameObject[] DownSpritesSniper;
    public GameObject[] DownSpritesSpecial;

    /// <summary>
    /// Tweened panels moved with MoveToPostion; for UpgradeConfirmation and IAPScreen position 0
    /// shows the panel and position 1 hides it.
    /// </summary>
    public AnimateTweenUsingPositionArray RifleBottomBar;
    public AnimateTweenUsingPositionArray MachineBottomBar;
    public AnimateTweenUsingPositionArray SpecialBottomBar;
    public AnimateTweenUsingPositionArray MainScreenBottomBar;
    public AnimateTweenUsingPositionArray CategoryScreenUpgrdaesection;
    public AnimateTweenUsingPositionArray GunsModel;
    public AnimateTweenUsingPositionArray MainScreenTitle;
    public AnimateTweenUsingPositionArray MainScreenOffersButton;
    public AnimateTweenUsingPositionArray UpgradeConfirmation;
    public AnimateTweenUsingPositionArray ButtonsCategorySection;


    public TextMesh UpGradeConfirmationText;
    public TextMesh UpGradeArriveText;

    /// <summary>
    /// Currency picked by the last successful balance check: true after OnUpgradeWithCash, false
    /// after OnUpgradeWithCoins. OnUpgradeConfirmationYes charges RquiredCash or RequiredCoins
    /// according to it.
    /// </summary>
    private bool isWitchCash = true;

    /// <summary>
    /// Ship objects indexed by gunMoveCounter; the RifleN methods collect their GlowScript children
    /// into _Glows.
    /// </summary>
    public GameObject[] Guns;
    public TextMesh[] GunNames;
    /// <summary>
    /// 0-based index of the selected ship, used for STATCONSTANTS, GunLevelPrice and the
    /// PreferenceManager stats. Unlock flags, the stored selection and analytics names use
    /// gunMoveCounter + 1. Values come from GunIDForGunMoveCounter.
    /// </summary>
    public int gunMoveCounter = 0;

    public MainMenu MenuScript;

    public GameObject ButtonBuyGun;
    public GameObject BuyGunPanel;
    public GameObject ButtonquipGun;
    public GameObject ButtonUpgradeGun;

    public TextMesh DamageText;

    public TextMesh DamageText1;

    public TextMesh StabilityText;

    public TextMesh StabilityText1;

    public TextMesh ZoomText;

    public TextMesh ZoomText1;

    public TextMesh ClipSize;

    public TextMesh ClipSize1;

    public TextMesh GunPrice;


    public TextMesh txtGunUpgradeCostCoins;
    public TextMesh txtGunUpgradeCostCash;

    bool isFromAwake = false;

    public AnimateTweenUsingPositionArray tutorialFlow2;
    public AnimateTweenUsingPositionArray tutorialFlow3;
    public AnimateTweenUsingPositionArray tutorialFlow4;

    public AnimateTweenUsingPositionArray IAPScreen;
    /// <summary>
    /// Per-ship price tables indexed like gunMoveCounter: Get*Cost(level) gives the cash price and
    /// Get*CostGold(level) the coin price of the next step. Each entry has a child named Cyclone
    /// that is shown while a confirmed upgrade plays out.
    /// </summary>
    public UpgradePrices[] GunLevelPrice;
    public AnimateTweenUsingPositionArray UgrdaeSpeedUp;
    public GameObject flareobject;

    /// <summary>
    /// Raised only when subscribed; OnGunUpgraded and OnShieldUpgraded are raised only while the
    /// store tutorial has not been shown.
    /// </summary>
    public static event Action OnStorePlayPressed;
    public static event Action OnGunUpgraded;
    public static event Action OnShieldUpgraded;

    /// <summary>
    /// Cost of the next step of the stat picked last, set by OnDamage, OnStability, OnZoom or
    /// OnClipSize and charged by OnUpgradeConfirmationYes. They keep their earlier values when the
    /// picked stat is already at level 10.
    /// </summary>
    int RequiredCoins, RquiredCash;

    /// <summary>
    /// Set after each confirmed upgrade and cleared by the next OnDamage, OnStability, OnZoom or
    /// OnClipSize call that finds a level below 10.
    /// </summary>
    bool IsFromUpdate = false;
    /// <summary>
    /// Read by waittimer: DelayedGunId is the 0-based ship and DelayedUpdateId picks the stat as 1
    /// damage, 2 stability, 3 zoom, 4 capacity, unlike UpdateId's 0 to 3.
    /// </summary>
    int DelayedUpdateId, DelayedGunId;



    // New API Stuff
    public StatsPanel PurchaseMenuStats;
    /// <summary>
    /// upgradeMenuStats is refreshed at once and upgradeMenuStats2 two fixed steps later through
    /// updateAfterFrame and updateAfterFrameSpecific; upgradeMenuStats2 also carries the tween that
    /// moves while the confirmation is open.
    /// </summary>
    public StatsPanel upgradeMenuStats;
    public StatsPanel upgradeMenuStats2;
    /// <summary>
    /// Upgrade buttons by stat: 0 stability, 1 zoom, 2 damage, 3 capacity; each is hidden once its
    /// level reaches 10.
    /// </summary>
    public GameObject[] upgradeButtons;
    public GameObject lockUpgradeMenu;

    public AudioSource gunBuySound;


    /// <summary>
    /// Glow components under the ship the last RifleN method showed; they are enabled while a
    /// confirmation is open and disabled after yes or no. Sniper and Special selections leave this
    /// array unchanged.
    /// </summary>
    GlowScript[] _Glows = new GlowScript[0];

    /// <summary>
    /// Stat the pending upgrade applies to: 0 damage, 1 stability, 2 zoom, 3 capacity. Set by the
    /// OnX and upgradeX methods and read by the failure analytics and OnUpgradeConfirmationYes.
    /// </summary>
    int UpdateId;


  // Use this for initialization
  void Awake()
  {
        isFromAwake = true;
        // Shows the ship at gunMoveCounter, then selects the damage stat so the cost texts and
        // RequiredCoins and RquiredCash are filled before the first upgrade press.
        UpdateGunsStats(gunMoveCounter);
        OnDamage();
        // Assumes STATCONSTANTS.gunNames has at least as many entries as GunNames; each name goes
        // through Constants.ResolveTextSize with 11.
        for (int i = 0; i < GunNames.Length; i++)
            GunNames[i].text = Constants.ResolveTextSize(STATCONSTANTS.gunNames[i], 11);
  }

 

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    #region UTILITY METHODS

    #region Update the gun stats

    /// <summary>
    /// Fills the four stat rows for ship index. For each stat the main text shows the stored value
    /// plus one step, its first child the value alone, and the cost text the price of the next step
    /// in the currency the upgrade will use. Rows at level 10 then lose the step suffix and their
    /// upgrade button.
    /// </summary>
    public void UpdateGunsStats(int index)
    {
        // Stability
        StabilityText.text = ((int)PreferenceManager.getAirGunStability(index)).ToString() + " + " + ((int)StepCountStability(index)).ToString();
        StabilityText.transform.GetChild(0).GetComponent<TextMesh>().text = ((int)PreferenceManager.getAirGunStability(index)).ToString();


        // Up to level 5 the cash price and the cash icon are shown, from level 6 the coin price
        // and the gold icon, matching upgradeStability, which pays with cash only up to level 5.
        // The icon is the sibling named CashIcon.
        int level = PreferenceManager.getAirGunStabilityLevel(index);
        if (level <= 5)
        {
            StabilityText1.text = GunLevelPrice[index].GetStabilityCost(level).ToString();
            StabilityText1.transform.parent.FindChild("CashIcon").GetComponent<tk2dSprite>().SetSprite("icon-cash");
        }
        else
        {
            StabilityText1.text = GunLevelPrice[index].GetStabilityCostGold(level).ToString();
            StabilityText1.transform.parent.FindChild("CashIcon").GetComponent<tk2dSprite>().SetSprite("gold-icon");
        }


        // Zoom
        ZoomText.text = (PreferenceManager.getAirGunZoom(index)).ToString("0.0") + " + " + StepCountZoom(index).ToString("0.0");
        ZoomText.transform.GetChild(0).GetComponent<TextMesh>().text = (PreferenceManager.getAirGunZoom(index)).ToString("0.0");


        level = PreferenceManager.getAirGunZoomLevel(index);
        if (level <= 5)
        {
            ZoomText1.text = GunLevelPrice[index].GetZoomCost(level).ToString();
            ZoomText1.transform.parent.FindChild("CashIcon").GetComponent<tk2dSprite>().SetSprite("icon-cash");
        }
        else
        {
            ZoomText1.text = GunLevelPrice[index].GetZoomCostGold(level).ToString();
            ZoomText1.transform.parent.FindChild("CashIcon").GetComponent<tk2dSprite>().SetSprite("gold-icon");
        }


        // Damage
        DamageText.text = ((int)PreferenceManager.getAirGunDamage(index)).ToString() + " + " + ((int)StepCountDamage(index)).ToString();
        DamageText.transform.GetChild(0).GetComponent<TextMesh>().text = ((int)PreferenceManager.getAirGunDamage(index)).ToString();

        Debug.Log("DamageFromPref" + PreferenceManager.getAirGunDamage(index));

        level = PreferenceManager.getAirGunDamageLevel(index);
        if (level <= 5)
        {
            DamageText1.text = GunLevelPrice[index].GetDamageCost(level).ToString();
            DamageText1.transform.parent.FindChild("CashIcon").GetComponent<tk2dSprite>().SetSprite("icon-cash");
        }
        else
        {
            DamageText1.text = GunLevelPrice[index].GetDamageCostGold(level).ToString();
            DamageText1.transform.parent.FindChild("CashIcon").GetComponent<tk2dSprite>().SetSprite("gold-icon");
        }

        // Clip Size
        ClipSize.text = ((int)PreferenceManager.getAirGunCapacity(index)).ToString() + " + " + ((int)StepCountClipSize(index)).ToString();
        ClipSize.transform.GetChild(0).GetComponent<TextMesh>().text = ((int)PreferenceManager.getAirGunCapacity(index)).ToString();


        level = PreferenceManager.getAirGunCapacityLevel(index);
        if (level <= 5)
        {
            ClipSize1.text = GunLevelPrice[index].GetClipSizeCost(level).ToString();
            ClipSize1.transform.parent.FindChild("CashIcon").GetComponent<tk2dSprite>().SetSprite("icon-cash");
        }
        else
        {
            ClipSize1.text = GunLevelPrice[index].GetClipSizeCostGold(level).ToString();
            ClipSize1.transform.parent.FindChild("CashIcon").GetComponent<tk2dSprite>().SetSprite("gold-icon");
        }

        // The first stats panel updates now; the second updates two fixed steps later through
        // updateAfterFrame, after CopyTextOnEnable.ForceUpdateAll has run.
        upgradeMenuStats.updateFillerScales(index);
        StartCoroutine(updateAfterFrame(index));



        {
            // Level 10 is the top: the row's button goes away and the text is rewritten without
            // the + step suffix written above.
            int currentLevel = PreferenceManager.getAirGunStabilityLevel(index);
            upgradeButtons[0].SetActive(currentLevel < 10);
            if (currentLevel >= 10)
                StabilityText.text = ((int)PreferenceManager.getAirGunStability(index)).ToString();
        }

        {
            int currentLevel = PreferenceManager.getAirGunDamageLevel(index);
            upgradeButtons[2].SetActive(currentLevel < 10);
            if (currentLevel >= 10)
                DamageText.text = ((int)PreferenceManager.getAirGunDamage(index)).ToString();
        }

		{
			int currentLevel = PreferenceManager.getAirGunZoomLevel(index);
			upgradeButtons[1].SetActive(currentLevel < 10);
			if (currentLevel >= 10)
				ZoomText.text = (PreferenceManager.getAirGunZoom (index)).ToString ("0.0");
		}

        {
            int currentLevel = PreferenceManager.getAirGunCapacityLevel(index);
            upgradeButtons[3].SetActive(currentLevel < 10);
            if (currentLevel >= 10)
                ClipSize.text = ((int)PreferenceManager.getAirGunCapacity (index)).ToString ();
        }

        if (isFromAwake)
            isFromAwake = false;

    }

    /// <summary>
    /// Forces CopyTextOnEnable.ForceUpdateAll, then yields twice on WaitForFixedUpdate before
    /// updating the second panel's fillers, so that panel updates later than the first one does in
    /// UpdateGunsStats.
    /// </summary>
    IEnumerator updateAfterFrame(int index)
    {
       
        CopyTextOnEnable.ForceUpdateAll();
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        upgradeMenuStats2.updateFillerScales(index); 
    }

    #endregion
    #region Changing the main Stores Itmes like header , bottom bar etc

    /// <summary>
    /// Sends the main screen bottom bar, offers button and title to position 1 with no delay; each
    /// category handler calls it before bringing in its own bars.
    /// </summary>
    void MoveMainScreenItems()
    {
        MainScreenBottomBar.MoveToPostion(1, false, 0);
        MainScreenOffersButton.MoveToPostion(1, false, 0);
        MainScreenTitle.MoveToPostion(1, false, 0);
    }

    #endregion

    #region Category Section 

    /// <summary>
    /// Opens the first ship category: sets the store view, shows the category tab, tweens the bars
    /// in with delays of 0.5, 0.65 and 0.7, and shows the first ship through Rifle1.
    /// </summary>
    void OnRifle()
    {
        
        MenuScript.OnStoreButtonPressed();
        MenuScript.ItemSelected();
        CheckGunStatus(1);
        MenuScript.currentView = MainMenu.View.StoreCategory;
        Debug.Log("Rifle");
        setDownSprite(0);
        setDownSpriteRifle(0);
        gunMoveCounter = 0;
        MoveMainScreenItems();
        RifleBottomBar.MoveToPostion(0, false, 0.5f);

        ButtonsCategorySection.MoveToPostion(0, false, 0.65f);
        CategoryScreenUpgrdaesection.MoveToPostion(0, false, 0.7f);
        Rifle1();
        // During the tutorial the flow moves to its next panel, the selection is set back to index
        // 0 and 50 coins are added on every call.
        if (Constants.isComingFromTutorial)
        {
            tutorialFlow2.MoveToPostion(1, true, 0.5f);
            tutorialFlow3.gameObject.SetActive(true);
            tutorialFlow3.MoveToPostion(0, false, 0.9f);
            gunMoveCounter = 0;
            GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
            Constants.incrementPlayerCoins(50);
            updateCashCoin();
        }
    }

    /// <summary>
    /// Same as OnRifle() but shows a chosen ship: id 0, 1 and 2 pick Rifle1 to Rifle3, and 4 or any
    /// other value, 3 included, picks Rifle4.
    /// </summary>
    public void OnRifle(int id)
    {

        MenuScript.OnStoreButtonPressed();
        MenuScript.ItemSelected();
        // This check uses ship 1 before the RifleN call, which repeats the check for the ship it
        // shows.
        CheckGunStatus(1);
        MenuScript.currentView = MainMenu.View.StoreCategory;
        Debug.Log("Rifle");
        setDownSprite(0);
        setDownSpriteRifle(0);
        gunMoveCounter = 0;
        MoveMainScreenItems();
        RifleBottomBar.MoveToPostion(0, false, 0.5f);

        ButtonsCategorySection.MoveToPostion(0, false, 0.65f);
        CategoryScreenUpgrdaesection.MoveToPostion(0, false, 0.7f);
        switch (id)
        {
            case 0: Rifle1(); break;
            case 1: Rifle2(); break;
            case 2: Rifle3(); break;
            case 4: Rifle4(); break;
            default: Rifle4(); break;
        }

        if (Constants.isComingFromTutorial)
        {
            tutorialFlow2.MoveToPostion(1, true, 0.5f);
            tutorialFlow3.gameObject.SetActive(true);
            tutorialFlow3.MoveToPostion(0, false, 0.9f);
            gunMoveCounter = 0;
            GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
            Constants.incrementPlayerCoins(50);
            updateCashCoin();
        }
    }

    /// <summary>
    /// Opens the second category; gunMoveCounter is set to 0 here and then replaced by Sniper2,
    /// which selects index 1.
    /// </summary>
    void OnMachineGun()
    {
        MenuScript.ItemSelected();
        setDownSpriteSniper(0);
        CheckGunStatus(1);
        MenuScript.currentView = MainMenu.View.StoreCategory;
        Debug.Log("MachineGun");
        setDownSprite(1);
        MoveMainScreenItems();
        MachineBottomBar.MoveToPostion(0, false, 0.5f);

        gunMoveCounter = 0;
        ButtonsCategorySection.MoveToPostion(0, false, 0.65f);
        CategoryScreenUpgrdaesection.MoveToPostion(0, false, 0.7f);
        Sniper2();

    }

    /// <summary>
    /// Opens the third category with Special1 at index 8; the unlock check is left to Special1,
    /// which uses ship 9.
    /// </summary>
    void OnSpecial()
    {
        MenuScript.ItemSelected();
        MenuScript.currentView = MainMenu.View.StoreCategory;
        Debug.Log("Specials");
        setDownSprite(2);
        setDownSpriteSpecial(0);
        MoveMainScreenItems();
        SpecialBottomBar.MoveToPostion(0, false, 0.5f);

        gunMoveCounter = GunIDForGunMoveCounter.Special1;
        ButtonsCategorySection.MoveToPostion(0, false, 0.65f);
        CategoryScreenUpgrdaesection.MoveToPostion(0, false, 0.7f);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
        Special1();
    }

    #endregion

    #region UpgradeSection

    
    /// <summary>
    /// Same delayed pattern as updateAfterFrame, but tells the second panel which attribute was
    /// picked.
    /// </summary>
    IEnumerator updateAfterFrameSpecific(STATCONSTANTS.TANK_UPGRADES up)
    {

        CopyTextOnEnable.ForceUpdateAll();
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        upgradeMenuStats2.upgradeAttributeSelectionChanged(up);
    }

    /// <summary>
    /// Selects damage as the upgrade stat for the current ship. Below level 10 it writes the coin
    /// and cash prices of the next step and copies them into RequiredCoins and RquiredCash;
    /// upgradeDamage later decides which one is charged. At level 10 only the button is hidden and
    /// the amounts from the previous selection remain.
    /// </summary>
    void OnDamage()
    {
        int index = gunMoveCounter;

        int level = PreferenceManager.getAirGunDamageLevel(index);
        upgradeButtons[2].SetActive(level < 10);

        if (level < 10)
        {
            txtGunUpgradeCostCoins.text = GunLevelPrice[index].GetDamageCostGold(level).ToString();
            txtGunUpgradeCostCash.text = GunLevelPrice[index].GetDamageCost(level).ToString();

            // Both branches store the same amounts; the first also clears IsFromUpdate, which a
            // confirmed upgrade sets.
            if (IsFromUpdate)
            {
                RequiredCoins = GunLevelPrice[index].GetDamageCostGold(level);
                RquiredCash = GunLevelPrice[index].GetDamageCost(level);
                IsFromUpdate = false;
            }
            else
            {
                RequiredCoins = GunLevelPrice[index].GetDamageCostGold(level);
                RquiredCash = GunLevelPrice[index].GetDamageCost(level);
            }

        }

        // UpdateId 0 and tab 0 mark damage, which the stats panels receive as
        // TANK_UPGRADES.TURRET.
        UpdateId = 0;
        setDownSpriteUpgrade(0);

        upgradeMenuStats.upgradeAttributeSelectionChanged(STATCONSTANTS.TANK_UPGRADES.TURRET);
        StartCoroutine(updateAfterFrameSpecific(STATCONSTANTS.TANK_UPGRADES.TURRET));
    }

    /// <summary>
    /// Same steps as OnDamage for stability: UpdateId 1, tab 1, button 0 and TANK_UPGRADES.ARMOR.
    /// </summary>
    void OnStability()
    {
        int index = gunMoveCounter;

        int level = PreferenceManager.getAirGunStabilityLevel(index);
        upgradeButtons[0].SetActive(level < 10);

        if (level < 10)
        {
            txtGunUpgradeCostCoins.text = GunLevelPrice[index].GetStabilityCostGold(level).ToString();
            txtGunUpgradeCostCash.text = GunLevelPrice[index].GetStabilityCost(level).ToString();

            if (IsFromUpdate)
            {
                RequiredCoins = GunLevelPrice[index].GetStabilityCostGold(level);
                RquiredCash = GunLevelPrice[index].GetStabilityCost(level);
                IsFromUpdate = false;
            }
            else
            {
                RequiredCoins = GunLevelPrice[index].GetStabilityCostGold(level);
                RquiredCash = GunLevelPrice[index].GetStabilityCost(level);
            }
        }

        UpdateId = 1;
        setDownSpriteUpgrade(1);
        upgradeMenuStats.upgradeAttributeSelectionChanged(STATCONSTANTS.TANK_UPGRADES.ARMOR);
        StartCoroutine(updateAfterFrameSpecific(STATCONSTANTS.TANK_UPGRADES.ARMOR));
    }

    /// <summary>
    /// Same steps as OnDamage for zoom: UpdateId 2, tab 2, button 1 and TANK_UPGRADES.BARREL.
    /// </summary>
    void OnZoom()
    {
        int index = gunMoveCounter;

        int level = PreferenceManager.getAirGunZoomLevel(index);
        upgradeButtons[1].SetActive(level < 10);

        if (level < 10)
        {
            txtGunUpgradeCostCoins.text = GunLevelPrice[index].GetZoomCostGold(level).ToString();
            txtGunUpgradeCostCash.text = GunLevelPrice[index].GetZoomCost(level).ToString();

            if (IsFromUpdate)
            {
                RequiredCoins = GunLevelPrice[index].GetZoomCostGold(level);
                RquiredCash = GunLevelPrice[index].GetZoomCost(level);
                IsFromUpdate = false;
            }
            else
            {
                RequiredCoins = GunLevelPrice[index].GetZoomCostGold(level);
                RquiredCash = GunLevelPrice[index].GetZoomCost(level);
            }

        }

        UpdateId = 2;
        setDownSpriteUpgrade(2);
        upgradeMenuStats.upgradeAttributeSelectionChanged(STATCONSTANTS.TANK_UPGRADES.BARREL);
        StartCoroutine(updateAfterFrameSpecific(STATCONSTANTS.TANK_UPGRADES.BARREL));
    }

    /// <summary>
    /// Same steps as OnDamage for capacity: UpdateId 3, tab 3, button 3 and TANK_UPGRADES.ENGINE.
    /// </summary>
    void OnClipSize()
    {
        int index = gunMoveCounter;

        int level = PreferenceManager.getAirGunCapacityLevel(index);
        upgradeButtons[3].SetActive(level < 10);

        if (level < 10)
        {
            txtGunUpgradeCostCoins.text = GunLevelPrice[index].GetClipSizeCostGold(level).ToString();
            txtGunUpgradeCostCash.text = GunLevelPrice[index].GetClipSizeCost(level).ToString();

            if (IsFromUpdate)
            {
                RequiredCoins = GunLevelPrice[index].GetClipSizeCostGold(level);
                RquiredCash = GunLevelPrice[index].GetClipSizeCost(level);
                IsFromUpdate = false;
            }
            else
            {
                RequiredCoins = GunLevelPrice[index].GetClipSizeCostGold(level);
                RquiredCash = GunLevelPrice[index].GetClipSizeCost(level);
            }

        }

        UpdateId = 3;
        setDownSpriteUpgrade(3);
        upgradeMenuStats.upgradeAttributeSelectionChanged(STATCONSTANTS.TANK_UPGRADES.ENGINE);
        StartCoroutine(updateAfterFrameSpecific(STATCONSTANTS.TANK_UPGRADES.ENGINE));

    }

    /// <summary>
    /// Coin path of an upgrade, used by the upgradeX methods from level 6. It compares the coin
    /// balance with RequiredCoins, so the matching OnX call must run first. With enough coins it
    /// opens the confirmation and locks input, and nothing is deducted until
    /// OnUpgradeConfirmationYes; otherwise it logs a failure for the stat in UpdateId and suggests
    /// a coin pack.
    /// </summary>
    void OnUpgradeWithCoins()
    {

        // Fire the instant event handlers.
        UpgradeWithCashEvent();
        // Post-play tutorial step 1 is marked done whether or not the balance check passes.
        Tank3DMenuTutorialManager.SetPostPlayTutorialDone(1);

        int count = Constants.getPlayerCoins();

        if (count >= RequiredCoins)
        {
            MenuScript.SetIgnoreInput(true);
            UpgradeConfirmation.MoveToPostion(0, false, 0);
            upgradeMenuStats2.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1, false, 0); //  so results  can be seen to gether

            // _Glows is filled by the RifleN methods; it stays empty until one of them has run.
            foreach (var item in _Glows)
            {
                item.enabled = true; 
            }

            // Tells OnUpgradeConfirmationYes to charge coins.
            isWitchCash = false;
        }
        else
        {

            // Each case logs the failure, stores its IAP-screen variant in
            // Constants.IAPEventFlowString and logs that too; an UpdateId outside 0 to 3 logs
            // nothing.
            switch (UpdateId)
            {
                case 0:  
                    GAManager.LogDesignEvent("Ship" + (gunMoveCounter + 1) + ":Upgrades:DamageUpgrade:UpgradeFail");
                    Constants.IAPEventFlowString = "Ship" + (gunMoveCounter + 1) + ":Upgrades:DamageUpgrade:UpgradeFail:IAPScreen";
                    GAManager.LogDesignEvent(Constants.IAPEventFlowString);
                    break;
                case 1: 
                    GAManager.LogDesignEvent("Ship" + (gunMoveCounter + 1) + ":Upgrades:ArmorUpgrade:UpgradeFail") ;
                    Constants.IAPEventFlowString = "Ship" + (gunMoveCounter + 1) + ":Upgrades:ArmorUpgrade:UpgradeFail:IAPScreen";
                    GAManager.LogDesignEvent(Constants.IAPEventFlowString);
                    break;
                case 2: 
                    GAManager.LogDesignEvent("Ship" + (gunMoveCounter + 1) + ":Upgrades:SpeedUpgrade:UpgradeFail");
                    Constants.IAPEventFlowString = "Ship" + (gunMoveCounter + 1) + ":Upgrades:SpeedUpgrade:UpgradeFail:IAPScreen";
                    GAManager.LogDesignEvent(Constants.IAPEventFlowString);
                    break;
                case 3: 
                    GAManager.LogDesignEvent("Ship" + (gunMoveCounter + 1) + ":Upgrades:ReloadUpgrade:UpgradeFail") ;
                    Constants.IAPEventFlowString = "Ship" + (gunMoveCounter + 1) + ":Upgrades:ReloadUpgrade:UpgradeFail:IAPScreen";
                    GAManager.LogDesignEvent(Constants.IAPEventFlowString);
                    break;
            }
            MenuScript.isIAPView = true;
            // Passing true makes ShowSuggestedInapp pick a coin pack large enough for
            // RequiredCoins.
            ShowSuggestedInapp(RequiredCoins, true);
        }

    }

    /// <summary>
    /// Button handler for the stability upgrade. It sets the glow target and the confirmation text,
    /// refreshes the costs through OnStability, then pays with cash through level 5 and with coins
    /// from level 6: at level 5 GetStabilityCost(5) is charged, at level 6 GetStabilityCostGold(6).
    /// The analytics event is logged whether or not the balance check passes.
    /// </summary>
    public void upgradeStability()
    {
        GlowScript.ComponentToGlow = GlowScript.ShipComponent.Hull;

        UpGradeConfirmationText.text = "UPGRADE ARMOR?";
        UpdateId = 1;
        // OnStability must run before the payment call, because it sets RequiredCoins and
        // RquiredCash for this stat and level.
        this.OnStability();
        int level = PreferenceManager.getAirGunStabilityLevel(gunMoveCounter);
        if (level <= 5)
            OnUpgradeWithCash();
        else
            OnUpgradeWithCoins();

        GAManager.LogDesignEvent("Ship" + (gunMoveCounter+1) + ":Upgrades:ArmorUpgrade");
    }

    /// <summary>
    /// Same flow as upgradeStability for damage, with the Arsenal glow target and UpdateId 0.
    /// </summary>
    public void upgradeDamage()
    {
        GlowScript.ComponentToGlow = GlowScript.ShipComponent.Arsenal;

        UpGradeConfirmationText.text = "UPGRADE DAMAGE?";
        UpdateId = 0;
        this.OnDamage();
        int level = PreferenceManager.getAirGunDamageLevel(gunMoveCounter);
        if (level <= 5)
            OnUpgradeWithCash();
        else
            OnUpgradeWithCoins();

        GAManager.LogDesignEvent("Ship" + (gunMoveCounter+1) + ":Upgrades:DamageUpgrade");
    }

    /// <summary>
    /// Same flow as upgradeStability for zoom, with the Arsenal glow target and UpdateId 2.
    /// </summary>
    public void upgradeZoom()
    {
        GlowScript.ComponentToGlow = GlowScript.ShipComponent.Arsenal;

        UpGradeConfirmationText.text = "UPGRADE RELOAD?";
        UpdateId = 2;
        this.OnZoom();
        int level = PreferenceManager.getAirGunZoomLevel(gunMoveCounter);
        if (level <= 5)
            OnUpgradeWithCash();
        else
           OnUpgradeWithCoins();

        GAManager.LogDesignEvent("Ship" + (gunMoveCounter+1) + ":Upgrades:SpeedUpgrade");
    }

    /// <summary>
    /// Same flow as upgradeStability for capacity, with the Hull glow target and UpdateId 3.
    /// </summary>
    public void upgradeClipSize()
    {
        GlowScript.ComponentToGlow = GlowScript.ShipComponent.Hull;

        UpGradeConfirmationText.text = "UPGRADE SPEED?";
        UpdateId = 3;
        this.OnClipSize();
        int level = PreferenceManager.getAirGunCapacityLevel(gunMoveCounter);
        if (level <= 5)
            OnUpgradeWithCash();
        else
           OnUpgradeWithCoins();

        GAManager.LogDesignEvent("Ship" + (gunMoveCounter+1) + ":Upgrades:ReloadUpgrade");
    }




    /// <summary>
    /// Cash path, used through level 5: compares the cash balance with RquiredCash and on success
    /// opens the confirmation and sets isWitchCash so cash is charged later. On failure it logs the
    /// same failure events as the coin path and suggests a cash pack for RquiredCash.
    /// </summary>
    void OnUpgradeWithCash()
    {
        // Fire the instant event handlers.
        UpgradeWithCashEvent();
        Tank3DMenuTutorialManager.SetPostPlayTutorialDone(1);

        int count1 = Constants.getPlayerCash();
        if (count1 >= RquiredCash)
        {
            MenuScript.SetIgnoreInput(true);
            UpgradeConfirmation.MoveToPostion(0, false, 0);
            upgradeMenuStats2.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1, false, 0); //  so results  can be seen to gether

            foreach (var item in _Glows)
            {
                item.enabled = true; 
            }

            isWitchCash = true;
        }
        else
        {
            switch (UpdateId)
            {
                case 0: 
                    GAManager.LogDesignEvent("Ship" + (gunMoveCounter + 1) + ":Upgrades:DamageUpgrade:UpgradeFail"); 
                     Constants.IAPEventFlowString = "Ship" + (gunMoveCounter + 1) + ":Upgrades:DamageUpgrade:UpgradeFail:IAPScreen";
                     GAManager.LogDesignEvent(Constants.IAPEventFlowString);
                     break;
                case 1: 
                    GAManager.LogDesignEvent("Ship" + (gunMoveCounter + 1) + ":Upgrades:ArmorUpgrade:UpgradeFail"); 
                    Constants.IAPEventFlowString = "Ship" + (gunMoveCounter + 1) + ":Upgrades:ArmorUpgrade:UpgradeFail:IAPScreen";
                    GAManager.LogDesignEvent(Constants.IAPEventFlowString);
                    break;
                case 2: 
                    GAManager.LogDesignEvent("Ship" + (gunMoveCounter + 1) + ":Upgrades:SpeedUpgrade:UpgradeFail"); 
                    Constants.IAPEventFlowString = "Ship" + (gunMoveCounter + 1) + ":Upgrades:SpeedUpgrade:UpgradeFail:IAPScreen";
                    GAManager.LogDesignEvent(Constants.IAPEventFlowString);
                    break;
                case 3: 
                    GAManager.LogDesignEvent("Ship" + (gunMoveCounter + 1) + ":Upgrades:ReloadUpgrade:UpgradeFail"); 
                    Constants.IAPEventFlowString = "Ship" + (gunMoveCounter + 1) + ":Upgrades:ReloadUpgrade:UpgradeFail:IAPScreen";
                    GAManager.LogDesignEvent(Constants.IAPEventFlowString);
                    break;
            }
            MenuScript.isIAPView = true;
            ShowSuggestedInapp(RquiredCash, false);
        }

        
    }

    /// <summary>
    /// Each upgrade adds one ninth of the stat range, so nine upgrades take a stat from min to max.
    /// For example, min 10 and max 100 give a step of 10. The id is the 0-based index of the ship
    /// that its caller shows or upgrades.
    /// </summary>
    float StepCountDamage(int id)
    {
        Debug.Log("DamageCalculated=" + (STATCONSTANTS.GunMaxDamage[id] - STATCONSTANTS.GunMinDamage[id]) / 9f);
        return (STATCONSTANTS.GunMaxDamage[id] - STATCONSTANTS.GunMinDamage[id]) / 9f;
    }


    /// <summary>
    /// Stability step from the armor range, with the same one-ninth rule as StepCountDamage.
    /// </summary>
    float StepCountStability(int id)
    {
        Debug.Log("StaabilityCalculated=" + (STATCONSTANTS.GunMaxArmor[id] - STATCONSTANTS.GunMinArmor[id]) / 9f);
        return (STATCONSTANTS.GunMaxArmor[id] - STATCONSTANTS.GunMinArmor[id]) / 9f;
    }

    /// <summary>
    /// Zoom step from the barrel range, one ninth of it.
    /// </summary>
    float StepCountZoom(int id)
    {
        Debug.Log("ZoomCalculated=" + (STATCONSTANTS.GunMaxBarrel[id] - STATCONSTANTS.GunMinBarrel[id]) / 9f);
        return (STATCONSTANTS.GunMaxBarrel[id] - STATCONSTANTS.GunMinBarrel[id]) / 9f;
    }

    /// <summary>
    /// Capacity step from the engine range, one ninth of it.
    /// </summary>
    float StepCountClipSize(int id)
    {
        return (STATCONSTANTS.GunMaxEngine[id] - STATCONSTANTS.GunMinEngine[id]) / 9f;
    }


    /// <summary>
    /// Checks once per frame until the timer's RemainingSeconds reaches 0, then adds one step of
    /// the stat picked by DelayedUpdateId to ship DelayedGunId and clears that ship's upgrading
    /// flag. Only the stored value changes, not the level; other DelayedUpdateId values change
    /// nothing.
    /// </summary>
    IEnumerator waittimer(GenericTimer tim)
    {
        while (tim.RemainingSeconds > 0)
            yield return null;

        switch (DelayedUpdateId)
        {
            case 1:
                PreferenceManager.upgradeAirGunDamage(DelayedGunId, StepCountDamage(DelayedGunId));
                PreferenceManager.setGunUpgrading(DelayedGunId, 0);
                break;
            case 2:
                PreferenceManager.upgradeAirGunStability(DelayedGunId, StepCountStability(DelayedGunId));
                PreferenceManager.setGunUpgrading(DelayedGunId, 0);
                break;
            case 3:
                PreferenceManager.upgradeAirGunZoom(DelayedGunId, StepCountZoom(DelayedGunId));
                PreferenceManager.setGunUpgrading(DelayedGunId, 0);
                break;
            case 4:
                PreferenceManager.upgradeAirGunCapacity(DelayedGunId, StepCountClipSize(DelayedGunId));
                PreferenceManager.setGunUpgrading(DelayedGunId, 0);
                break;
        }
    }

    /// <summary>
    /// Applies the pending upgrade: adds one step to the stat in UpdateId and raises its level by
    /// 1, charges RquiredCash or RequiredCoins according to isWitchCash, checks the full-upgrade
    /// achievements, refreshes balances and stats and closes the confirmation. The balance is not
    /// checked again here; that happened when the confirmation opened.
    /// </summary>
    void OnUpgradeConfirmationYes()
    {
        MenuScript.SetIgnoreInput(false);
        // Fire the instant event handlers.
        UpgradeWithCashConfirmEvent();

        int index = gunMoveCounter;
        // dur stays 0, so every case raises the stored stat at once as well as its level.
        int dur = 0;

        Debug.Log("GunIs" + index + " and Index" + UpdateId);
        ItemUpgradeManager.LoadBackup();
        // This Cyclone child stays visible until the stats panel tween further down calls its
        // completion delegate.
        GunLevelPrice[gunMoveCounter].transform.FindChild("Cyclone").gameObject.SetActive(true);

        switch (UpdateId)
        {
            case 0:             // Increase Damage
                if (dur == 0)
                {
                    PreferenceManager.upgradeAirGunDamage(index, StepCountDamage(index));
                    DamageText1.gameObject.GetComponent<ScaleAnimation>().enabled = true;
                }
                PreferenceManager.upgradeAirGunDamageLevel(index, 1);
                IsFromUpdate = true;
                GAManager.LogDesignEvent("Ship" + (gunMoveCounter+1) + ":Upgrades:DamageUpgrade:UpgradeSuccess");
                break;
            case 1:             // increase Stability
                if (dur == 0)
                {
                    PreferenceManager.upgradeAirGunStability(index, StepCountStability(index));
                    StabilityText1.gameObject.GetComponent<ScaleAnimation>().enabled = true;
                }
                PreferenceManager.upgradeAirGunStabilityLevel(index, 1);
                IsFromUpdate = true;
                GAManager.LogDesignEvent("Ship" + (gunMoveCounter+1) + ":Upgrades:ArmorUpgrade:UpgradeSuccess");
                // The armor is the ship's shield: the store's guide waits for this upgrade.
                if (!PreferenceManager.getStoreTutorialShown() && OnShieldUpgraded != null)
                    OnShieldUpgraded();
                break;
            case 2:             // Increase Zoom
                if (dur == 0)
                {
                    PreferenceManager.upgradeAirGunZoom(index, StepCountZoom(index));
                    ZoomText1.gameObject.GetComponent<ScaleAnimation>().enabled = true;
                }
                
                PreferenceManager.upgradeAirGunZoomLevel(index, 1);
                IsFromUpdate = true;
                GAManager.LogDesignEvent("Ship" + (gunMoveCounter+1) + ":Upgrades:SpeedUpgrade:UpgradeSuccess");
                break;
            case 3:             // increase Fire flow
                if (dur == 0)
                {
                    PreferenceManager.upgradeAirGunCapacity(index, StepCountClipSize(index));
                    ClipSize1.gameObject.GetComponent<ScaleAnimation>().enabled = true;
                }
                
                PreferenceManager.upgradeAirGunCapacityLevel(index, 1);
                IsFromUpdate = true;
                GAManager.LogDesignEvent("Ship" + (gunMoveCounter+1) + ":Upgrades:ReloadUpgrade:UpgradeSuccess");
                break;
        }

        // isWitchCash comes from whichever balance check opened the confirmation: a level-3 damage
        // upgrade came through OnUpgradeWithCash and charges RquiredCash, a level-7 one came
        // through OnUpgradeWithCoins and charges RequiredCoins.
        if (isWitchCash)
        {
            Constants.decrementPlayerCash(RquiredCash);
			PlayServicesManager.UnlockAchievement ("<ACHIEVEMENT_ID_INCREASED_ATTACK>");
			ItemUpgradeManager.itemUpgraded(RquiredCash, 0);
        }
        else
        {
            Constants.decrementPlayerCoins(RequiredCoins);
			PlayServicesManager.UnlockAchievement ("<ACHIEVEMENT_ID_INCREASED_ATTACK>");
			ItemUpgradeManager.itemUpgraded(0, RequiredCoins);


        }

		//check for achievement fully upgraded gun
		if (checkUpgradeAchievements (index)) {
		
			PlayServicesManager.UnlockAchievement ("<ACHIEVEMENT_ID_SHIP_FULLY_UPGRADED>");
		}

		//check for legend achievement
		bool allShipsFullyUpgraded = true;

		// The legend achievement needs ships 0 to 11 fully upgraded; once one ship fails, && skips
		// the checks for the rest.
		for (int j = 0; j < 12; j++) {
			allShipsFullyUpgraded = allShipsFullyUpgraded && checkUpgradeAchievements (j);
		}

		if (allShipsFullyUpgraded) 
		{
			PlayServicesManager.UnlockAchievement ("<ACHIEVEMENT_ID_LEGEND>");
		}


        // Refreshing after the charge animates the balance texts to the new amounts and shows the
        // next level's costs; at level 10 UpdateGunsStats hides that stat's button.
        updateCashCoin();
        UpdateGunsStats(gunMoveCounter);
        UpgradeConfirmation.MoveToPostion(1, false, 0);
        // The play button stays hidden until the stats panel's tween back to position 0 calls its
        // completion delegate.
        PlayButton.SetActive(false);
        upgradeMenuStats2.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0, false, 3, () => { UnHidePlayButton(); GunLevelPrice[gunMoveCounter].transform.FindChild("Cyclone").gameObject.SetActive(false); 
        }); //  so results  can be seen to gether

           
            // The glows enabled when the confirmation opened are turned off again.
            foreach (var item in _Glows)
            {
                item.enabled = false; // So results  can be shown to gether
            }
        
        // The coroutine is started by name, so the string must match the setOffFlare method.
        StartCoroutine("setOffFlare");
        MenuScript.UpgradeNow();

  }


	/// <summary>
	/// Matches when every level is at least 9, the level that reaches the stat's maximum.
	/// </summary>
	bool checkUpgradeAchievements(int index)
	{
		if (PreferenceManager.getAirGunCapacityLevel (index) >= 9 && PreferenceManager.getAirGunDamageLevel(index) >= 9 && PreferenceManager.getAirGunZoomLevel(index) >= 9
			&& PreferenceManager.getAirGunStabilityLevel(index) >= 9) {

			return true;

		} else {
			return false;
		}
	}

	void UnHidePlayButton()
	{
		PlayButton.SetActive(true);
	}

    /// <summary>
    /// After 1.5 seconds stops the ScaleAnimation on all eight stat and cost texts, including the
    /// one the confirmation turned on.
    /// </summary>
    IEnumerator setOffFlare()
    {
        yield return new WaitForSeconds(1.5f);
        StabilityText.gameObject.GetComponent<ScaleAnimation>().enabled = false;
        StabilityText1.gameObject.GetComponent<ScaleAnimation>().enabled = false;

        ClipSize.gameObject.GetComponent<ScaleAnimation>().enabled = false;
        ClipSize1.gameObject.GetComponent<ScaleAnimation>().enabled = false;
        
        ZoomText.gameObject.GetComponent<ScaleAnimation>().enabled = false;
        ZoomText1.gameObject.GetComponent<ScaleAnimation>().enabled = false;
       
        DamageText.gameObject.GetComponent<ScaleAnimation>().enabled = false;
        DamageText1.gameObject.GetComponent<ScaleAnimation>().enabled = false;
    }

    /// <summary>
    /// Closes the confirmation without charging or upgrading; RequiredCoins, RquiredCash and
    /// UpdateId keep their values.
    /// </summary>
    void OnUpgradeConfirmationNo()
    {
        MenuScript.SetIgnoreInput(false);
        UpgradeConfirmation.MoveToPostion(1, false, 0);
        upgradeMenuStats2.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0, false, 0); //  so results  can be seen to gether

        foreach (var item in _Glows)
        {
            item.enabled = false;
        }
    }

    /// <summary>
    /// Turns on tab ActiveIndex and turns off the other three by stepping around a ring of 4: for 2
    /// it turns off 3, 0 and 1.
    /// </summary>
    void setDownSpriteUpgrade(int ActiveIndex)
    {
        DownSpritesUpgrade[ActiveIndex].SetActive(true);
        DownSpritesUpgrade[(ActiveIndex + 1) % 4].SetActive(false);
        DownSpritesUpgrade[(ActiveIndex + 2) % 4].SetActive(false);
        DownSpritesUpgrade[(ActiveIndex + 3) % 4].SetActive(false);
    }

    #endregion
    #region CategorySection

    /// <summary>
    /// Same ring pattern with 3 entries: for 1 it turns off 2 and 0.
    /// </summary>
    void setDownSprite(int ActiveIndex)
    {
        DownSprites[ActiveIndex].SetActive(true);
        DownSprites[(ActiveIndex + 1) % 3].SetActive(false);
        DownSprites[(ActiveIndex + 2) % 3].SetActive(false);
    }



    /// <summary>
    /// Passed as the completion delegate of the GunsModel tweens in the RifleN, Sniper and Special
    /// methods.
    /// </summary>
    void ChangeGun()
    {
    }

    /// <summary>
    /// Takes a 1-based ship number, so 3 selects index 2; it does not refresh stats or texts.
    /// </summary>
    public void ChangeGun(int selectedGun)
    {
        gunMoveCounter = selectedGun-1;
        ChangeGun();
    }

    /// <summary>
    /// Ring of 8: turns on ActiveIndex and turns off the seven indexes after it, modulo 8.
    /// </summary>
    void setDownSpriteRifle(int ActiveIndex)
    {
        DownSpritesRifle[ActiveIndex].SetActive(true);
        DownSpritesRifle[(ActiveIndex + 1) % 8].SetActive(false);
        DownSpritesRifle[(ActiveIndex + 2) % 8].SetActive(false);
        DownSpritesRifle[(ActiveIndex + 3) % 8].SetActive(false);

        DownSpritesRifle[(ActiveIndex + 4) % 8].SetActive(false);
        DownSpritesRifle[(ActiveIndex + 5) % 8].SetActive(false);
        DownSpritesRifle[(ActiveIndex + 6) % 8].SetActive(false);
        DownSpritesRifle[(ActiveIndex + 7) % 8].SetActive(false);
    }

    /// <summary>
    /// Same ring of 8 as setDownSpriteRifle, for the special category.
    /// </summary>
    void setDownSpriteSpecial(int ActiveIndex)
    {
        DownSpritesSpecial[ActiveIndex].SetActive(true);
        DownSpritesSpecial[(ActiveIndex + 1) % 8].SetActive(false);
        DownSpritesSpecial[(ActiveIndex + 2) % 8].SetActive(false);
        DownSpritesSpecial[(ActiveIndex + 3) % 8].SetActive(false);
        DownSpritesSpecial[(ActiveIndex + 4) % 8].SetActive(false);
        DownSpritesSpecial[(ActiveIndex + 5) % 8].SetActive(false);
        DownSpritesSpecial[(ActiveIndex + 6) % 8].SetActive(false);
        DownSpritesSpecial[(ActiveIndex + 7) % 8].SetActive(false);
    }

    /// <summary>
    /// Takes a 1-based ship number for Constants.getIsGunUnLocked. An unlocked ship shows the equip
    /// and upgrade buttons and hides the buy controls and the upgrade lock; a locked ship shows the
    /// reverse.
    /// </summary>
    void CheckGunStatus(int index)
    {

        if (Constants.getIsGunUnLocked(index))
        {

            ButtonquipGun.gameObject.SetActive(true);
            ButtonBuyGun.gameObject.SetActive(false);
            BuyGunPanel.gameObject.SetActive(false);
            lockUpgradeMenu.SetActive(false);
            ButtonUpgradeGun.SetActive(true);
        }
        else
        {
            ButtonquipGun.SetActive(false);
            ButtonBuyGun.SetActive(true);
            BuyGunPanel.SetActive(true);
            lockUpgradeMenu.SetActive(true);
            ButtonUpgradeGun.SetActive(false);
        }
    }

    /// <summary>
    /// Shows ship index 0: moves the store camera to position 0, collects the ship's glows,
    /// refreshes stats and lock state, tweens the model, writes the price and closes the upgrade
    /// buttons panel. Rifle2 to Rifle8 take the same steps for camera and model positions 1 to 7.
    /// </summary>
    void Rifle1()
    {
        MenuScript.ItemSelected();
        MenuScript.storeCamera.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0);
        gunMoveCounter = GunIDForGunMoveCounter.Auto1;


        _Glows = Guns[gunMoveCounter].GetComponentsInChildren<GlowScript>(); //  We do this since the gun is not static


        CheckGunStatus(1);
        UpdateGunsStats(gunMoveCounter);
        setDownSpriteRifle(0);
        // The model tween position matches the ship's slot; the parameterless ChangeGun runs when
        // it ends.
        GunsModel.MoveToPostion(0, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
        MenuScript.setIsGunSelected();
        resetUpgradeButtonsPanel();
        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:ShipArea:Ship" + (gunMoveCounter + 1));
    }

    void Rifle2()
    {
        MenuScript.ItemSelected();
        MenuScript.storeCamera.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1);
        gunMoveCounter = GunIDForGunMoveCounter.Auto2;


        _Glows = Guns[gunMoveCounter].GetComponentsInChildren<GlowScript>(); //  We do this since the gun is not static

        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(2);
        setDownSpriteRifle(1);
        GunsModel.MoveToPostion(1, false, 0f, ChangeGun);

		// The discounted price is shown while Constants.discountedWeaponInfo is set and the promo
		// timer lies in the future; unlike OnBuyGun, this check does not compare the promo's id
		// with the ship.
		int timerSeconds = (int)(PreferenceManager.getPromoTimer () - DateTime.Now).TotalSeconds;

		if (Constants.discountedWeaponInfo != null && timerSeconds>0) {

			GunPrice.text = Constants.discountedWeaponInfo.discountedbuyingAmount.ToString ();

		} else {

			GunPrice.text =STATCONSTANTS.gunCashGoldPrice [gunMoveCounter].ToString ();
		}
        MenuScript.setIsGunSelected();
        resetUpgradeButtonsPanel();
        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:ShipArea:Ship" + (gunMoveCounter + 1));
    }

    void Rifle3()
    {
        MenuScript.ItemSelected();
        MenuScript.storeCamera.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(2);
        gunMoveCounter = GunIDForGunMoveCounter.Auto3;


        _Glows = Guns[gunMoveCounter].GetComponentsInChildren<GlowScript>(); //  We do this since the gun is not static

        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(3);
        setDownSpriteRifle(2);
        GunsModel.MoveToPostion(2, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
        MenuScript.setIsGunSelected();
        resetUpgradeButtonsPanel();
        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:ShipArea:Ship" + (gunMoveCounter + 1));
    }

    void Rifle4()
    {
        MenuScript.ItemSelected();
        MenuScript.storeCamera.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(3);
        gunMoveCounter = GunIDForGunMoveCounter.Auto4;


        _Glows = Guns[gunMoveCounter].GetComponentsInChildren<GlowScript>(); //  We do this since the gun is not static

        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(4);
        setDownSpriteRifle(3);
        GunsModel.MoveToPostion(3, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
        MenuScript.setIsGunSelected();
        resetUpgradeButtonsPanel();
        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:ShipArea:Ship" + (gunMoveCounter + 1));
    }

    void Rifle5()
    {
        MenuScript.ItemSelected();
        MenuScript.storeCamera.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(4);
        gunMoveCounter = GunIDForGunMoveCounter.Auto5;


        _Glows = Guns[gunMoveCounter].GetComponentsInChildren<GlowScript>(); //  We do this since the gun is not static

        UpdateGunsStats(gunMoveCounter);
        // From the fifth ship on, the 1-based number passed to CheckGunStatus is gunMoveCounter +
        // 1, here 5.
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteRifle(4);
        GunsModel.MoveToPostion(4, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
        MenuScript.setIsGunSelected();
        resetUpgradeButtonsPanel();
        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:ShipArea:Ship" + (gunMoveCounter + 1));
    }

    void Rifle6()
    {
        MenuScript.ItemSelected();
        MenuScript.storeCamera.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(5);
        gunMoveCounter = GunIDForGunMoveCounter.Auto6;


        _Glows = Guns[gunMoveCounter].GetComponentsInChildren<GlowScript>(); //  We do this since the gun is not static

        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteRifle(5);
        GunsModel.MoveToPostion(5, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
        MenuScript.setIsGunSelected();
        resetUpgradeButtonsPanel();
        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:ShipArea:Ship" + (gunMoveCounter + 1));
    }

    void Rifle7()
    {
        MenuScript.ItemSelected();
        MenuScript.storeCamera.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(6);
        gunMoveCounter = GunIDForGunMoveCounter.Auto7;


        _Glows = Guns[gunMoveCounter].GetComponentsInChildren<GlowScript>(); //  We do this since the gun is not static

        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteRifle(6);
        GunsModel.MoveToPostion(6, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
        MenuScript.setIsGunSelected();
        resetUpgradeButtonsPanel();
        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:ShipArea:Ship" + (gunMoveCounter + 1));
    }

    void Rifle8()
    {
        MenuScript.ItemSelected();
        MenuScript.storeCamera.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(7);
        gunMoveCounter = GunIDForGunMoveCounter.Auto8;


        _Glows = Guns[gunMoveCounter].GetComponentsInChildren<GlowScript>(); //  We do this since the gun is not static

        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteRifle(7);
        GunsModel.MoveToPostion(7, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
        MenuScript.setIsGunSelected();
        resetUpgradeButtonsPanel();
        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:ShipArea:Ship" + (gunMoveCounter + 1));
    }

    /// <summary>
    /// Unlike Rifle1 to Rifle8 it moves no camera, collects no glows, does not close the upgrade
    /// buttons panel and always tweens the model to position 1.
    /// </summary>
    void Rifle9()
    {
        MenuScript.ItemSelected();
        // Auto9 is not in the 0..11 range covered by the legend achievement.
        gunMoveCounter = GunIDForGunMoveCounter.Auto9;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteRifle(8);
        GunsModel.MoveToPostion(1, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
    }

    /// <summary>
    /// Ring of 8 for the second category's slots, same pattern as setDownSpriteRifle.
    /// </summary>
    void setDownSpriteSniper(int ActiveIndex)
    {
        DownSpritesSniper[ActiveIndex].SetActive(true);

        DownSpritesSniper[(ActiveIndex + 1) % 8].SetActive(false);
        DownSpritesSniper[(ActiveIndex + 2) % 8].SetActive(false);
        DownSpritesSniper[(ActiveIndex + 3) % 8].SetActive(false);
        DownSpritesSniper[(ActiveIndex + 4) % 8].SetActive(false);
        DownSpritesSniper[(ActiveIndex + 5) % 8].SetActive(false);
        DownSpritesSniper[(ActiveIndex + 6) % 8].SetActive(false);
        DownSpritesSniper[(ActiveIndex + 7) % 8].SetActive(false);
    }

    /// <summary>
    /// Selects index 0, the same index as Rifle1 per GunIDForGunMoveCounter, so it shows that
    /// ship's stats. The Sniper and Special methods move no camera, keep _Glows as it was and
    /// always tween the model to position 1.
    /// </summary>
    void Sniper1()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = GunIDForGunMoveCounter.Sniper1;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(1);
        setDownSpriteSniper(0);
        GunsModel.MoveToPostion(1, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
    }

    void Sniper2()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = GunIDForGunMoveCounter.Sniper2;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(2);
        setDownSpriteSniper(1);
        GunsModel.MoveToPostion(1, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
    }

    void Sniper3()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = GunIDForGunMoveCounter.Sniper3;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(3);
        setDownSpriteSniper(2);
        GunsModel.MoveToPostion(1, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
    }

    void Sniper4()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = GunIDForGunMoveCounter.Sniper4;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(4);
        setDownSpriteSniper(3);
        GunsModel.MoveToPostion(1, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
    }

    /// <summary>
    /// Index 12; from here the unlock check uses gunMoveCounter + 1, which is ship 13.
    /// </summary>
    void Sniper5()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = GunIDForGunMoveCounter.Sniper5;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSniper(4);
        GunsModel.MoveToPostion(1, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
    }

    void Sniper6()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = GunIDForGunMoveCounter.Sniper6;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSniper(5);
        GunsModel.MoveToPostion(1, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
    }

    void Sniper7()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = GunIDForGunMoveCounter.Sniper7;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSniper(6);
        GunsModel.MoveToPostion(1, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
    }

    void Sniper8()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = GunIDForGunMoveCounter.Sniper8;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSniper(7);
        GunsModel.MoveToPostion(1, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
    }

    /// <summary>
    /// Selects index 8 and checks unlock for ship 9; Special2 to Special4 select 9 to 11 and
    /// Special5 to Special8 select 20 to 23.
    /// </summary>
    void Special1()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = GunIDForGunMoveCounter.Special1;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSpecial(0);
        GunsModel.MoveToPostion(1, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
    }

    void Special2()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = GunIDForGunMoveCounter.Special2;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSpecial(1);
        GunsModel.MoveToPostion(1, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
    }

    void Special3()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = GunIDForGunMoveCounter.Special3;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSpecial(2);
        GunsModel.MoveToPostion(1, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
    }

    void Special4()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = GunIDForGunMoveCounter.Special4;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSpecial(3);
        GunsModel.MoveToPostion(1, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
    }

    void Special5()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = GunIDForGunMoveCounter.Special5;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSpecial(4);
        GunsModel.MoveToPostion(1, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
    }

    void Special6()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = GunIDForGunMoveCounter.Special6;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSpecial(5);
        GunsModel.MoveToPostion(1, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
    }

    void Special7()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = GunIDForGunMoveCounter.Special7;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSpecial(6);
        GunsModel.MoveToPostion(1, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
    }

    void Special8()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = GunIDForGunMoveCounter.Special8;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSpecial(7);
        GunsModel.MoveToPostion(1, false, 0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
    }

    #endregion
    #region Items selle
    void OnOffersSelected()
    {
    }

    #endregion
    #endregion


	/// <summary>
	/// Hides the store first, raises OnStorePlayPressed if it has subscribers, then either loads
	/// LoadingScene when the store was opened from the menu or only sets the current scene to
	/// GAMEPLAY without loading a scene.
	/// </summary>
	void onPlayPressed(){
		this.gameObject.SetActive (false);

		if(OnStorePlayPressed!=null)
			OnStorePlayPressed();


		if (Constants.StoreFromMenu) {
			Constants.Current_Scene = Constants.Android_Scene.LOADING;
			Application.LoadLevel("LoadingScene");
		} else {

			Debug.Log("Scene name changed");

			Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
		}
	}

	/// <summary>
	/// Hides the store, records the menu as current scene and loads the Menu scene.
	/// </summary>
	void onBackPressed(){
		this.gameObject.SetActive (false);
		Constants.Current_Scene = Constants.Android_Scene.MENU;
		Application.LoadLevel("Menu");
	}

	/// <summary>
	/// Stores the 1-based ship number as the selected ship only if that ship is unlocked; the
	/// tutorial panels advance either way.
	/// </summary>
	void OnSelectGun(){

        if(Constants.getIsGunUnLocked(gunMoveCounter + 1))
        {
            
            PreferenceManager.setSelectedGun(gunMoveCounter + 1);
            MenuScript.setIsGunSelected();
        }
        //tut changes 
        if (Constants.isComingFromTutorial)
        {
            tutorialFlow3.MoveToPostion(1,true,0f);
            tutorialFlow4.gameObject.SetActive(true);
            tutorialFlow4.MoveToPostion(0, false, 0.3f);
            
        }

	}

	/// <summary>
	/// Reload upgrade paid in cash, priced by getNewGunUpgradePrice for the 1-based ship. With
	/// enough cash it raises OnGunUpgraded during the store tutorial, deducts the cost and
	/// refreshes the balances, bar and panel; otherwise it only sets Constants.CashSelected.
	/// </summary>
	void onUpgradeGunPressed(){


		int cost = getNewGunUpgradePrice (gunMoveCounter + 1);
		if (Constants.getPlayerCash () >= cost) {
			if (!PreferenceManager.getStoreTutorialShown () && OnGunUpgraded!=null )
				OnGunUpgraded ();
			Constants.decrementPlayerCash (cost);
			upgradeReloadTime (gunMoveCounter + 1);
			GA.API.Design.NewEvent ("Level" + PreferenceManager.getLevelNumber () + ":Upgrade:Gun"+(gunMoveCounter + 1));
			updateCashCoin ();
			updateReloadProgressBar (gunMoveCounter + 1);
			gunFullyUpgraded (gunMoveCounter + 1);
		} else {
			Constants.CashSelected = true;
		}
	}

	/// <summary>
	/// Price type 2 means coins: a coin price of 500 gives GoldGun500, any other type gives CashGun
	/// followed by the price.
	/// </summary>
	string getGunSelectGAEventString(){
		bool _isGold = (STATCONSTANTS.gunPurchasePriceType [gunMoveCounter] == 2);

		if (_isGold) {
			return "GoldGun" + STATCONSTANTS.gunCashGoldPrice [gunMoveCounter];
		} else {
			return "CashGun" + STATCONSTANTS.gunCashGoldPrice [gunMoveCounter];
		}
	}

    /// <summary>
    /// Buy handler for the selected ship. It checks the balance in the ship's currency, hands the
    /// purchase to the promo screen when a matching discount is active and affordable, and
    /// otherwise asks the server to buy; the balance is deducted only in the success callback.
    /// </summary>
    void OnBuyGun()
    {
        if (Constants.isComingFromTutorial)
        {
            tutorialFlow3.transform.FindChild("Message1").gameObject.SetActive(false);
            tutorialFlow3.transform.FindChild("Message2").gameObject.SetActive(true);
        }

        bool GunIsGoldPurchase = (STATCONSTANTS.gunPurchasePriceType[gunMoveCounter] == 2);
        bool canAfford = false;
        if (GunIsGoldPurchase)
            canAfford = Constants.getPlayerCoins() >= STATCONSTANTS.gunCashGoldPrice[gunMoveCounter];
        else
            canAfford = Constants.getPlayerCash() >= STATCONSTANTS.gunCashGoldPrice[gunMoveCounter];

        // -1 means no promo timer, so the promo branch below is skipped when the stored timer is
        // DateTime.MinValue.
        int timerSeconds = -1;
        if (PreferenceManager.getPromoTimer() != DateTime.MinValue)
            timerSeconds = (int)(PreferenceManager.getPromoTimer() - DateTime.Now).TotalSeconds;

        // A promo applies only to the ship whose 1-based id matches, after the promo was shown and
        // while its timer runs. Its coin price replaces the earlier check: with enough coins
        // PromoScreenScript completes the purchase, without them canAfford stays false and the IAP
        // suggestion below opens.
        if (Constants.discountedWeaponInfo != null && Constants.discountedWeaponInfo.id == gunMoveCounter + 1
            && PreferenceManager.getIsPromoShown() && timerSeconds > 0)
        {
            canAfford = Constants.getPlayerCoins() >= Constants.discountedWeaponInfo.discountedbuyingAmount;
            if (canAfford)
            {
                FindObjectOfType<PromoScreenScript>().OnBuyPressed_Old();
                return;
            }
        }

        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:ShipArea:Ship" + (gunMoveCounter + 1) + ":Buy");

        if (canAfford)
        {
            ServerCallHandler.BuyWeapon(this, gunMoveCounter + 1, (code, msg, itemID) =>
            {
                // On Success the ship is unlocked and its price deducted in its currency; the two
                // not-enough codes open the IAP screen on the cash or coin tab. Any other code
                // changes nothing.
                switch (code)
                {
                    case ServerConstants.ResponceStatusCodes.Success:
                        ButtonBuyGun.SetActive(false);
                        BuyGunPanel.gameObject.SetActive(false);
                        ButtonquipGun.SetActive(true);
                        Constants.setIsGunUnLocked(gunMoveCounter + 1, true);
                        if (GunIsGoldPurchase)
                            Constants.decrementPlayerCoins(STATCONSTANTS.gunCashGoldPrice[gunMoveCounter]);
                        else
                            Constants.decrementPlayerCash(STATCONSTANTS.gunCashGoldPrice[gunMoveCounter]);
                        ButtonBuyGun.SetActive(false);
                        BuyGunPanel.gameObject.SetActive(false);
                        ButtonquipGun.SetActive(true);
                        updateCashCoin();
                        PlayGunBuySound();
                        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:ShipArea:Ship" + (gunMoveCounter + 1) + ":Buy:Success");
                        break;
                    case ServerConstants.ResponceStatusCodes.StoreNotEnoughCash:
                        MenuScript.isIAPView = true;
                        Constants.CashSelected = true;
                        AdManager.ShowPHContent("iap_open");
                        IAPScreen.MoveToPostion(0, false, 0);
                        break;
                    case ServerConstants.ResponceStatusCodes.StoreNotEnoughGold:
                        MenuScript.isIAPView = true;
                        Constants.CashSelected = false;
                        AdManager.ShowPHContent("iap_open");
                        IAPScreen.MoveToPostion(0, false, 0);
                        break;
                }
            });

            // These checks run right after BuyWeapon returns and read the unlock flags as they are
            // at that moment. Ship numbers are 1-based here, and ships 1 and 5 belong to no set.
            if (Constants.getIsGunUnLocked(2) && Constants.getIsGunUnLocked(3) && Constants.getIsGunUnLocked(4))
                PlayServicesManager.UnlockAchievement("<ACHIEVEMENT_ID_SHIPS_2_TO_4>");

            if (Constants.getIsGunUnLocked(6) && Constants.getIsGunUnLocked(7) && Constants.getIsGunUnLocked(8))
                PlayServicesManager.UnlockAchievement("<ACHIEVEMENT_ID_SHIPS_6_TO_8>");

            if (Constants.getIsGunUnLocked(9) && Constants.getIsGunUnLocked(10) && Constants.getIsGunUnLocked(11) && Constants.getIsGunUnLocked(12))
                PlayServicesManager.UnlockAchievement("<ACHIEVEMENT_ID_SHIPS_9_TO_12>");

            if (Constants.getIsGunUnLocked(2) && Constants.getIsGunUnLocked(3) && Constants.getIsGunUnLocked(4)
                && Constants.getIsGunUnLocked(6) && Constants.getIsGunUnLocked(7) && Constants.getIsGunUnLocked(8)
                && Constants.getIsGunUnLocked(9) && Constants.getIsGunUnLocked(10) && Constants.getIsGunUnLocked(11) && Constants.getIsGunUnLocked(12))
                PlayServicesManager.UnlockAchievement("<ACHIEVEMENT_ID_ALL_SHIPS>");
        }
        else
        {
            MenuScript.isIAPView = true;
            GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:ShipArea:Ship" + (gunMoveCounter + 1) + ":Buy:Fail");
            Constants.IAPEventFlowString = "MainMenuScreen:PlayButtonMainMenu:ShipArea:Ship" + (gunMoveCounter + 1) + ":Buy:Fail:IAPScreen";
            GAManager.LogDesignEvent(Constants.IAPEventFlowString);
            // Suggests a pack for the full price in the ship's currency.
            ShowSuggestedInapp(STATCONSTANTS.gunCashGoldPrice[gunMoveCounter], GunIsGoldPurchase);
        }
    }

    // The cancel handler of the last suggested pack.
    static Action suggestionCanceled;

    /// <summary>
    /// Picks the smallest pack whose amount plus the balance covers price and tells the IAP screen
    /// to select it. With 100 coins and a coin price of 150, the checks at 115 and 130 fail and 180
    /// passes, so Offer3 is chosen; with 1000 cash and a price of 10000, the first pass is at
    /// 21000, so Offer9. A price beyond the largest threshold gets Offer6b or Offer12b.
    /// </summary>
    public void ShowSuggestedInapp(int price , bool GunIsGoldPurchase)
    {
        if (GunIsGoldPurchase)
        {
            Constants.CashSelected = false;
            if (Constants.getPlayerCoins() + 15 >= price)
            {
                IAPScreen.SendMessage("Offer1Selected");
            }
            else if (Constants.getPlayerCoins() + 30 >= price)
            {
                IAPScreen.SendMessage("Offer2Selected");
            }
            else if (Constants.getPlayerCoins() + 80 >= price)
            {
                IAPScreen.SendMessage("Offer3Selected");
            }
            else if (Constants.getPlayerCoins() + 165 >= price)
            {
                IAPScreen.SendMessage("Offer4Selected");
            }
            else if (Constants.getPlayerCoins() + 250 >= price)
            {
                IAPScreen.SendMessage("Offer5Selected");
            }
            else if (Constants.getPlayerCoins() + 520 >= price)
            {
                IAPScreen.SendMessage("Offer6Selected");
            }
            else if (Constants.getPlayerCoins() + 900 >= price)
            {
                IAPScreen.SendMessage("Offer6aSelected");
            }
            else
            {
                IAPScreen.SendMessage("Offer6bSelected");
            }
        }
        else
        {
            Constants.CashSelected = true;
            if (Constants.getPlayerCash() + 3750 >= price)
            {
                IAPScreen.SendMessage("Offer7Selected");
            }
            else if (Constants.getPlayerCash() + 7500 >= price)
            {
                IAPScreen.SendMessage("Offer8Selected");
            }
            else if (Constants.getPlayerCash() + 20000 >= price)
            {
                IAPScreen.SendMessage("Offer9Selected");
            }
            else if (Constants.getPlayerCash() + 41250 >= price)
            {
                IAPScreen.SendMessage("Offer10Selected");
            }
            else if (Constants.getPlayerCash() + 62500 >= price)
            {
                IAPScreen.SendMessage("Offer11Selected");
            }
            else if (Constants.getPlayerCash() + 130000 >= price)
            {
                IAPScreen.SendMessage("Offer12Selected");
            }
            else if (Constants.getPlayerCash() + 225000 >= price)
            {
                IAPScreen.SendMessage("Offer12aSelected");
            }
            else
            {
                IAPScreen.SendMessage("Offer12bSelected");
            }
        }

        AdManager.ShowPHContent("iap_open");

        // Only this suggestion's handler stays subscribed to InAppCanceled, and it removes itself
        // once it has run. After a cancel, the IAP screen reopens on the matching currency tab.
        InAppHandler.InAppCanceled -= suggestionCanceled;
        suggestionCanceled = delegate
        {
            InAppHandler.InAppCanceled -= suggestionCanceled;
            IAPScreen.MoveToPostion(0, false, 0, delegate
            {
                if (GunIsGoldPurchase)
                {
                    IAPScreen.SendMessage("onGetCoins");
                }
                else
                {
                    IAPScreen.SendMessage("onGetCash");
                }
            });
        };
        InAppHandler.InAppCanceled += suggestionCanceled;


    }

    public void PlayGunBuySound()
    {
        Methods.playSound(gunBuySound);
    }


    /// <summary>
    /// Opens the IAP screen for coins when gold is true and for cash otherwise; the tab message is
    /// sent only once the screen's tween has finished.
    /// </summary>
    public  void ShowInAppPanel(bool gold)
	{
        MenuScript.isIAPView = true;
        if (gold)
        {
            Constants.CashSelected = false;
        }
        else
        {
            Constants.CashSelected = true;
        }

        IAPScreen.MoveToPostion(0, false, 0, delegate
		{
			if(gold)
               IAPScreen.SendMessage("onGetCoins");
            else
               IAPScreen.SendMessage("onGetCash");
		});
	}

	/// <summary>
	/// Clamps negative stored balances to 0, then animates each text from the number it shows now
	/// to the stored balance; Convert.ToInt32 throws if a text does not hold an integer.
	/// </summary>
	public  void updateCashCoin(){
		int PlayerCoins = Constants.getPlayerCoins ();
		int PlayerCash = Constants.getPlayerCash ();

		if (PlayerCoins < 0)
			Constants.setPlayerCoins (0);

		if (PlayerCash < 0)
			Constants.setPlayerCash (0);

		Constants.AnimateText (this, txtPlayerCoins, Convert.ToInt32(txtPlayerCoins.text), Constants.getPlayerCoins());
		Constants.AnimateText (this, txtPlayerCash, Convert.ToInt32(txtPlayerCash.text), Constants.getPlayerCash());
	}


	public void updateHealthShieldText(){


	}

	/// <summary>
	/// Panel refresh for the selected ship: lock sprite, buy panel or upgrade panel by unlock
	/// state, the selected marker when the ship matches the stored 1-based selection, and the
	/// reload bar.
	/// </summary>
	public void checkGunsUnlocked(){
		if (Constants.getIsGunUnLocked (gunMoveCounter + 1)) {
			lockSprite.SetActive (false);
			GunBuyPanel.SetActive (false);
			GunUpgradePanel.SetActive (true);
		} else {
			txtGunPrice.text = STATCONSTANTS.gunCashGoldPrice [gunMoveCounter].ToString ();
			lockSprite.SetActive (true);
			GunBuyPanel.SetActive (true);
			GunUpgradePanel.SetActive (false);
		}

		if (gunMoveCounter + 1 == PreferenceManager.getSelectedGun ()) {
			selectedSprite.SetActive (true);
		} else {
			selectedSprite.SetActive (false);
		}
		updateReloadProgressBar (gunMoveCounter + 1);
	}

	/// <summary>
	/// 700 plus 700 for each full 10 health above 100, using integer division: health 130 and
	/// health 135 both cost 700 + 3 * 700 = 2800.
	/// </summary>
	public  int getHealthCost(){
		return 700 +((PreferenceManager.getPlayeHealth()-100)/10) * 700;
	}

	/// <summary>
	/// 11 plus the level times the step from getPowerCoinStep: level 0 costs 11, level 7 costs 11 +
	/// 7 * 3 = 32, level 12 costs 11 + 12 * 4 = 59.
	/// </summary>
	public int getInvulCost(){
		return 11 + PreferenceManager.getInvisiabilityLevel () * getPowerCoinStep(PreferenceManager.getInvisiabilityLevel());
	}

	/// <summary>
	/// Step 2 below level 6, 3 from level 6 to 11, 4 from level 12.
	/// </summary>
	int getPowerCoinStep(int powerLevel){

		if (powerLevel >= 12)
						return 4;

		if (powerLevel >= 6)
						return 3;

		return 2;
	}

	/// <summary>
	/// Returns 1 for every ship, so the reload bar and reload prices below are computed from a
	/// reload time of 1.
	/// </summary>
	public float getReloadTime(int id){
		return 1f;
	}

	public void upgradeReloadTime(int id){
		
	}

    /// <summary>
    /// id is 1-based. The bar's x scale is 1 minus the current time's offset from the minimum over
    /// the minimum minus the maximum: with min 0.5, max 2 and current 1, scale = 1 - (-0.5 / -1.5),
    /// about 0.67. Equal minimum and maximum divide by zero and give a non-finite scale.
    /// </summary>
    public void updateReloadProgressBar(int id)
    {
        float FastestReloadTime = STATCONSTANTS.GunMinReloadTime[id - 1];
        float SlowestReloadTime = STATCONSTANTS.GunMaxReloadTime[id - 1];
        float CurrentReloadTime = getReloadTime(id);
        float scale = 1 - ((FastestReloadTime - CurrentReloadTime) / (FastestReloadTime - SlowestReloadTime));

        gunUpgradeBarSprite.transform.localScale = new Vector3(scale, 1f, 1f);
        Debug.Log("Upgrade price : " + getReloadTime(id));
        txtGunUpgradeCost.text = getNewGunUpgradePrice(id).ToString();
    }

    /// <summary>
    /// Base price plus the price step times how far the current time lies below the maximum reload
    /// time, truncated to int: base 100, step 50, maximum 2 and current 1 give 150.
    /// </summary>
    public int getGunUpgradePrice(int id)
    {
        return (int)(STATCONSTANTS.GunRateBasePrice[id - 1] + ((STATCONSTANTS.GunMaxReloadTime[id - 1] - getReloadTime(id)) * STATCONSTANTS.GunRatePriceStep[id - 1]));
    }

    /// <summary>
    /// Multiplies the value Methods.getPercentage returns for the current time between the two
    /// reload limits by 100, then by the price step, adds the base price and rounds up: a value of
    /// 0.5 with base 100 and step 2 costs 200.
    /// </summary>
    public int getNewGunUpgradePrice(int id)
    {
        float FastestReloadTime = STATCONSTANTS.GunMaxReloadTime[id - 1];
        float SlowestReloadTime = STATCONSTANTS.GunMinReloadTime[id - 1];
        float CurrentReloadTime = getReloadTime(id);
        float scale = Methods.getPercentage(SlowestReloadTime, FastestReloadTime, CurrentReloadTime);
        scale = 100 * scale;
        float totalPrice = Mathf.Ceil(STATCONSTANTS.GunRateBasePrice[id - 1] + (scale * STATCONSTANTS.GunRatePriceStep[id - 1]));
        return (int)totalPrice;
    }

    /// <summary>
    /// Hides the upgrade panel once the reload time is at or below the ship's minimum; id is
    /// 1-based.
    /// </summary>
    void gunFullyUpgraded(int id)
    {
        if (getReloadTime(id) <= STATCONSTANTS.GunMinReloadTime[id-1])
        {
            GunUpgradePanel.SetActive(false);
        }
        else
        {

        }
    }

    /// <summary>
    /// True while the upgrade buttons panel is at position 0; resetUpgradeButtonsPanel sets it back
    /// to false.
    /// </summary>
    bool isDown = false;
    /// <summary>
    /// Toggles the upgrade buttons panel: position 0 when opening, which also logs the Upgrades
    /// event, position 1 when closing. UpgradeMainEvent is raised on every press.
    /// </summary>
    public void OnSelectedGunUpgrade()
    {

        if (isDown)
        {
            upgradeButtonsPanel.MoveToPostion(1);
            isDown = false;
        }
        else
        {
            upgradeButtonsPanel.MoveToPostion(0);
            isDown = true;
            GAManager.LogDesignEvent("Ship" + (gunMoveCounter+1) + ":Upgrades");
        }

        UpgradeMainEvent();
    }

    public AnimateTweenUsingPositionArray upgradeButtonsPanel;

    /// <summary>
    /// Called by Rifle1 to Rifle8 so a newly shown ship starts with the upgrade buttons closed.
    /// </summary>
    public void resetUpgradeButtonsPanel()
    {
        upgradeButtonsPanel.MoveToPostion(1);
        isDown = false;
    }

    /// <summary>
    /// Maps store entries to 0-based ship indexes. Sniper1 to Sniper4 share 0 to 3 with Auto1 to
    /// Auto4 and so read the same stats; Auto1 to Auto8 cover 0 to 7, Special1 to Special4 cover 8
    /// to 11, Sniper5 to Sniper8 are 12 to 15, Special5 to Special8 are 20 to 23 and Auto9 is 24,
    /// while no constant uses 16 to 19.
    /// </summary>
    public static class GunIDForGunMoveCounter
    {
        public const int Sniper1 = 0;
        public const int Sniper2 = 1;
        public const int Sniper3 = 2;
        public const int Sniper4 = 3;

        public const int Auto1 = 0;
        public const int Auto2 = 1;
        public const int Auto3 = 2;
        public const int Auto4 = 3;

        public const int Special1 = 8;
        public const int Special2 = 9;
        public const int Special3 = 10;
        public const int Special4 = 11;

        public const int Sniper5 = 12;
        public const int Sniper6 = 13;
        public const int Sniper7 = 14;
        public const int Sniper8 = 15;

        public const int Auto5 = 4;
        public const int Auto6 = 5;
        public const int Auto7 = 6;
        public const int Auto8 = 7;

        public const int Special5 = 20;
        public const int Special6 = 21;
        public const int Special7 = 22;
        public const int Special8 = 23;
        public const int Auto9 = 24;
    }

}
