using UnityEngine;

using System;




/// <summary>
/// Level HUD script (power-ups, health, enemy count, pause, store and level end controls)
/// </summary>
public class HudScript : MonoBehaviour {



    /// <summary>

    /// The hud camera.

    /// </summary>

    public tk2dCamera hudCamera; 



    /// <summary>

    /// The player.

    /// </summary>

    public PlayerScript player;



    /// <summary>

    /// The airstrike.

    /// </summary>

    public AirStrikeScript airstrike;



    /// <summary>

    /// The mine.

    /// </summary>

    public PowerMineScript mine;



    /// <summary>

    /// The distace shot.

    /// </summary>

    public GameObject distaceShot;



    /// <summary>

    /// The head shot.

    /// </summary>

    public GameObject headShot;



    /// <summary>

    /// The wing shot.

    /// </summary>

    public GameObject wingShot;



    /// <summary>

    /// The TXT cash.

    /// </summary>

    public TextMesh txtCash;



    /// <summary>

    /// The TXT coin.

    /// </summary>

    public TextMesh txtCoin;



    /// <summary>

    /// The TXT lvl.

    /// </summary>

    public TextMesh txtLvl;



    /// <summary>

    /// The TXT enemy count.

    /// </summary>

    public TextMesh txtEnemyCount;



    /// <summary>

    /// The TXT escape count.

    /// </summary>

    public TextMesh txtEscapeCount;



    /// <summary>

    /// The health bar.

    /// </summary>

    public GameObject HealthBar;



    /// <summary>

    /// The power bar.

    /// </summary>

    public GameObject PowerBar;



    /// <summary>

    /// The h bar sprite.

    /// </summary>

    public tk2dSprite hBarSprite;

    

    public GameObject levelFailComplete;

    public NewStoreScript store;



    /// <summary>

    /// The hud items.

    /// </summary>

    public GameObject hudItems;



    /// <summary>

    /// The game items.

    /// </summary>

    public GameObject gameItems;



    /// <summary>

    /// The aim.

    /// </summary>

    public GameObject aim;



    /// <summary>

    /// The tutorial panel.

    /// </summary>

    public GameObject TutorialPanel;



    /// <summary>

    /// The pause panel.

    /// </summary>

    public GameObject pausePanel;



    /// <summary>

    /// The zoom scope.

    /// </summary>

    public GameObject zoomScope;



    #region Delegates



    /// <summary>

    /// Occurs when on shield pressed.

    /// </summary>

    public static event Action OnShieldPressed;



    /// <summary>

    /// Occurs when on refill button pressed.

    /// </summary>

    public static event Action OnRefillBtnPressed;

    #endregion



    #region Privates



    /// <summary>

    /// The is shield on.

    /// </summary>

    private bool isShieldOn;



    /// <summary>

    /// The is airstrike on.

    /// </summary>

    private bool isAirstrikeOn;



    /// <summary>

    /// The current power.

    /// </summary>

    private float currentPower;



    /// <summary>

    /// The p airstrike power.

    /// </summary>

    private int pAirstrikePower;



    /// <summary>

    /// The p mines power.

    /// </summary>

    private int pMinesPower;



    /// <summary>

    /// The p invul power.

    /// </summary>

    private int pInvulPower;

    #endregion



    #region Variables



    /// <summary>

    /// The plus button pressed sound.

    /// </summary>

    public AudioSource plusBtnSound;



    /// <summary>

    /// The sound of button launching an airstrike.

    /// </summary>

    public AudioSource airstrikeLaunchSound;



    /// <summary>

    /// The sound of the mine plotting button.

    /// </summary>

    public AudioSource minePlotSound;



    /// <summary>

    /// The enemies killed bar.

    /// </summary>

    public GameObject enemiesKilledBar;



    /// <summary>

    /// The spawn manager.

    /// </summary>

    public EnemySpawnManager spawnManager;



    /// <summary>

    /// The promo panel.

    /// </summary>

    public GameObject promoPanel;



    /// <summary>

    /// The fire buttons.

    /// </summary>

    private GameObject fireButtons;

    #endregion



    void OnEnable()

    {

        // HUD events are static, so every handler added here must be removed in OnDisable.
        // Otherwise a disabled or destroyed HUD would still receive game events.
        PlayerScript.OnShieldDisaled += new Action(onShieldDisabled);

        PlayerScript.OnGameOver += new Action(gameOver);

        AirStrikeScript.OnAirstrikeComplete += new Action(OnAirStrikeComplete);

        EnemyScript.OnEnemyKilled += new Action(OnEnemyKilled);

        NewStoreScript.OnStorePlayPressed += new Action(onStoreClosed);

    }



    void OnDisable()

    {

        // Each removal is built from the same method as its subscription in OnEnable, so the
        // delegates compare equal and the handler is actually detached.
        PlayerScript.OnShieldDisaled -= new Action(onShieldDisabled);

        PlayerScript.OnGameOver -= new Action(gameOver);

        AirStrikeScript.OnAirstrikeComplete -= new Action(OnAirStrikeComplete);

        EnemyScript.OnEnemyKilled -= new Action(OnEnemyKilled);

        NewStoreScript.OnStorePlayPressed -= new Action(onStoreClosed);

    }



    /// <summary>
    /// Start() : check if boss level, update power capacity
    /// </summary>
    void Start ()
    {
        PreferenceManager.NumberOfTimesGameIsPlayed++;
        AdManager.LoadMopub ();
        // IsBossLevel is static and outlives the scene, so it is set on both paths every Start.
        // Otherwise a boss scene would leave the flag set for the next level.
        if (FindObjectOfType(typeof(WWIIBossAirControl)) != null) {
            Constants.IsBossLevel = true;
        } else { 
			Constants.IsBossLevel = false;
		}
        updatePowerCapacity();
        setPowerValues();
        setCurrentSceneValue();
        UpdateCoin();
        UpdateCash();
        // GameObject.Find only returns active objects, so the fire buttons are cached here while
        // still active. Pause and level-end later deactivate them and use this reference.
        fireButtons = GameObject.Find("TempUI_1");
        // The tutorial dialogs run in each battle until they have been shown once.
        if (!PreferenceManager.getGameTutorialShowin()) {
            TutorialPanel.SetActive(true);
            TutorialPanel.GetComponent<TutorialScript>().spawnEnemiesForTutorial();
        }
    }



    private void setCurrentSceneValue()
    {
        Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
    }

    /// <summary>
    /// Runs when the store's play button is pressed. Upgrades bought in the store can change player
    /// details and power, so both are re-read after the game resumes.
    /// </summary>
    public void onStoreClosed() {
        Methods.resumeGame();
        Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
        resetPowers();
        player.updatePlayerDetails();
        updatePowerCapacity();
    }



    /// <summary>

    /// Updates the HU.

    /// </summary>

    public void updateHUD()

    {

        UpdateEnemyCountAndBar();

        updateHealthBar();

    }



    /// <summary>

    /// Updates the power capacity.

    /// </summary>

    private void updatePowerCapacity() {

        currentPower = PreferenceManager.getPlayePower();

        updatePowerBar();

    }



    #region Button Pressed Events



    /// <summary>

    /// Ons the pause pressed.

    /// </summary>

    public void OnPausePressed() {

        Methods.pauseGame();

    }

    

    /// <summary>

    /// Ons the resume pressed.

    /// </summary>

    public void OnResumePressed() {

        Methods.resumeGame();

    }



    /// <summary>

    /// Ons the invul pressed.

    /// </summary>

    public void OnInvulPressed() {

        // A shield can't be stacked. isShieldOn stays set until the player reports the shield
        // disabled, and the cost check keeps currentPower from going below zero.
        if (currentPower >= pInvulPower && !isShieldOn) {

            currentPower -= pInvulPower;

            updatePowerBar();

            player.enableShield();

            isShieldOn = true;

            Methods.playSound(plusBtnSound);

            // The tutorial listens for this only while the tutorial hasn't been shown yet. The
            // null check covers the case where no listener is attached.
            if (!PreferenceManager.getGameTutorialShowin() && OnShieldPressed != null)
                OnShieldPressed( );

        }

    }



    /// <summary>

    /// Ons the air strike pressed.

    /// </summary>

    public void OnAirStrikePressed() {

        // Only one airstrike at a time. isAirstrikeOn is cleared by OnAirStrikeComplete or by
        // resetPowers when the store closes.
        if (currentPower >= pAirstrikePower && !isAirstrikeOn) {

            currentPower -= pAirstrikePower;

            updatePowerBar();

            airstrike.launchStrike();

            isAirstrikeOn = true;

            Methods.playSound(airstrikeLaunchSound);

        }

    }



    /// <summary>

    /// Ons the mines pressed.

    /// </summary>

    public void OnMinesPressed() {

        if (currentPower >= pMinesPower) {

            currentPower -= pMinesPower;

            updatePowerBar();

            mine.deployMines();

            Methods.playSound(minePlotSound);

        }

    }



    public void On3() {



    }



    /// <summary>

    /// Ons the health button pressed.

    /// </summary>

    public void OnHealthBtnPressed() {

        // Full heal for one coin. It is refused at full health so a coin is never spent for
        // nothing.
        if (Constants.getPlayerCoins() >= 1 && player.getHealth() < 100) {

            Constants.decrementPlayerCoins(1);

            player.setHealth(100);

            UpdateCoin();

            Methods.playSound(plusBtnSound);

        }

    }



    /// <summary>

    /// Ons the power up button pressed.

    /// </summary>

    public void OnPowerUpBtnPressed() {

        Debug.Log("Pressed");

        // Refill always sets power to the maximum of 100 for one coin, however little was missing.
        // At 100 it is refused.
        if (Constants.getPlayerCoins() >= 1 && currentPower < 100) {

            currentPower = 100;

            Constants.decrementPlayerCoins(1);

            updatePowerBar();

            UpdateCoin();

            Methods.playSound(plusBtnSound);



            if (!PreferenceManager.getGameTutorialShowin() && OnRefillBtnPressed != null)
                OnRefillBtnPressed();
        }

    }

    #endregion



    #region Event Listeners



    /// <summary>

    /// Ons the enemy killed.

    /// </summary>

    private void OnEnemyKilled() {

        UpdateEnemyCountAndBar();

    }





    /// <summary>

    /// Updates the enemy count and bar.

    /// </summary>

    private void UpdateEnemyCountAndBar()
    {
        float value = 0;
        // totalCount must be positive. With 0 the float division below gives Infinity or NaN, and
        // the bar scale becomes invalid.
        int totalCount = LMC.calculateKp(LMC.currentLevelData);
        int currentCount = Constants.getLevelKP();



        // Point A to B missions also show how many enemies escaped against the allowed escape
        // count. Other mission types show kills only.
        if (LMC.currentLevelData.missionType == LevelData.MissionType.PointAtoB)
        {
            txtEnemyCount.text = currentCount + "/" + totalCount;



            /// Show the escaped count

            txtEscapeCount.gameObject.SetActive(true);

            txtEscapeCount.text = "Escaped(" + LMC.g_enemiesEscaped + "/" + LMC.currentLevelData.PABEscapeCount + ")";

        }

        else
        {

            txtEnemyCount.text = currentCount + "/" + totalCount;

        }

        // Fraction of the kill target reached, used as the bar's X scale. For example, 3 of 12
        // kills gives 0.25, a quarter-width bar.
        value = (float) currentCount / (float) totalCount;

        enemiesKilledBar.transform.localScale = new Vector3(value, 1, 1);
    }





    /// <summary>

    /// Updates the coin.

    /// </summary>

    private void UpdateCoin() {

        Methods.UpdateText(txtCoin, Constants.getPlayerCoins().ToString());

    }



    /// <summary>

    /// Updates the cash.

    /// </summary>

    private void UpdateCash() {

        Methods.UpdateText(txtCash, Constants.getPlayerCash().ToString());

    }



    /// <summary>

    /// Ons the air strike complete.

    /// </summary>

    private void OnAirStrikeComplete() {

        isAirstrikeOn = false;

    }



    /// <summary>

    /// Ons the shield disabled.

    /// </summary>

    private void onShieldDisabled() {

        isShieldOn = false;

    }



    #endregion



    #region Helper Methods



    /// <summary>

    /// Updates the power bar.

    /// </summary>

    private void updatePowerBar() {

        PowerBar.transform.localScale = new Vector3(currentPower / STATCONSTANTS.MAX_POWER, 1, 1);

    }



    /// <summary>

    /// Updates the health bar.

    /// </summary>

    public void updateHealthBar() {

        // HealthPercentage is used as a 0..1 fraction that scales the bar directly.
        float hp = HealthManager.HealthPercentage;

        HealthBar.transform.localScale = new Vector3(hp, 1, 1);



        // Below 0.6 and above 0.3 the bar turns yellow, at or below 0.3 it turns red, and from 0.6
        // up it takes the sprite's own white again.
        if (hp < 0.6f && hp > 0.3f) {

            hBarSprite.color = Color.yellow;

        } else if (hp <= 0.3f) {

            hBarSprite.color = Color.red;

        } else {

            hBarSprite.color = Color.white;

        }

    }



    /// <summary>

    /// Updates the health bar.

    /// </summary>

    /// <param name='hp'>

    /// Hp.

    /// </param>

    public void updateHealthBar(float hp) {

        HealthBar.transform.localScale = new Vector3(hp, 1, 1);



        // Same thresholds as the parameterless overload, but for a fraction given by the caller.
        if (hp < 0.6f && hp > 0.3f) {

            hBarSprite.color = Color.yellow;

        } else if (hp <= 0.3f) {

            hBarSprite.color = Color.red;

        } else {

            hBarSprite.color = Color.white;

        }

    }



    /// <summary>

    /// Sets the power values.

    /// </summary>

    private void setPowerValues() {

        if (PreferenceManager.getAirStrikeLevel() > STATCONSTANTS.LV_POWER_ADVANCED) {

            pAirstrikePower = STATCONSTANTS.ADVANCED_POWER;

        } else if (PreferenceManager.getAirStrikeLevel() > STATCONSTANTS.LV_POWER_INTERMEDIATE){

            pAirstrikePower = STATCONSTANTS.INTERMEDIATE_POWER;

        } else {

            pAirstrikePower = STATCONSTANTS.PRIMARY_POWER;

        }



        if (PreferenceManager.getInvisiabilityLevel() > STATCONSTANTS.LV_POWER_ADVANCED) {

            pInvulPower = STATCONSTANTS.ADVANCED_POWER;

        } else if (PreferenceManager.getInvisiabilityLevel() > STATCONSTANTS.LV_POWER_INTERMEDIATE) {

            pInvulPower = STATCONSTANTS.INTERMEDIATE_POWER;

        } else {

            pInvulPower = STATCONSTANTS.PRIMARY_POWER;

        }



        if (PreferenceManager.getMinesLevel() > STATCONSTANTS.LV_POWER_ADVANCED) {

            pMinesPower = STATCONSTANTS.ADVANCED_POWER;

        } else if (PreferenceManager.getMinesLevel() > STATCONSTANTS.LV_POWER_INTERMEDIATE) {

            pMinesPower = STATCONSTANTS.INTERMEDIATE_POWER;

        } else {

            pMinesPower = STATCONSTANTS.PRIMARY_POWER;

        }

    }



    /// <summary>

    /// Resets the powers.

    /// </summary>

    public void resetPowers() {

        isAirstrikeOn = false;

    }



    /// <summary>

    /// Updates the enemy count and bar.

    /// </summary>

    /// <param name='currentKP'>

    /// Current kp.

    /// </param>

    /// <param name='totalKP'>

    /// Total kp.

    /// </param>

    public void UpdateEnemyCountAndBar(int currentKP, int totalKP) {

        float value = 0;

        txtEnemyCount.text = currentKP + "/" + totalKP;

        value = (float) currentKP / (float) totalKP;
        enemiesKilledBar.transform.localScale = new Vector3(value, 1, 1);

    }



    #endregion



    #region overLay HUD Options

    /// <summary>

    /// Game over this instance.

    /// </summary>

    public void gameOver() {

        // isGameOver true marks a loss for the result screen. lvlComplete sets it false for a win.
        Constants.isGameOver = true;

        hudItems.SetActive(false);

        GameObject.Find("TempUI_1").SetActive(false);

        aim.SetActive (false);
        levelFailComplete.gameObject.SetActive(true);

        fireButtons.SetActive(false);



        int lvl = Constants.Selected_Level;



        // From level 10 on, while gun 2 is still locked, the promo is re-armed exactly once.
        // resetIsPromoShown allows one more showing, and setIsPromoShownTwice stops this block
        // from running again.
        if (lvl >= 10 && !PreferenceManager.getIsPromoShownTwice () && !Constants.getIsGunUnLocked (2)) {

            PreferenceManager.resetIsPromoShown ();

            PreferenceManager.setIsPromoShownTwice ();

            Constants.shouldShowPromoWeapon = true;

        }



        // The trial offer appears only if the promo is wanted, hasn't been played, hasn't been
        // shown since it was last armed, and gun 2 is still locked.
        if (Constants.shouldShowPromoWeapon && !Constants.hasPlayedWithPromo && !PreferenceManager.getIsPromoShown () && !Constants.getIsGunUnLocked (2)) {

            GAManager.LogDesignEvent("Promo");

            promoPanel.SetActive (true);

        }

    }



    private void onPromoRetryPressed() {

        Constants.IAPEventFlowString = "Promo:TryNow";

        GAManager.LogDesignEvent (Constants.IAPEventFlowString);

        // The flag is set before OnRetry so the reloaded level knows to use the promo tank.
        Constants.retryWithPromoTank = true;
        levelFailComplete.GetComponent<LevelWinFail>().OnRetry ();

    }

    /// <summary>

    /// Lvls the complete.

    /// </summary>

    public void lvlComplete() {

        Constants.isGameOver = false;

        hudItems.SetActive(false);

        aim.SetActive (false);

        GameObject.Find("TempUI_1").SetActive(false);

        levelFailComplete.gameObject.SetActive(true);

    }

    

    /// <summary>

    /// Disables the lvl complete.

    /// </summary>

    public void disableLvlComplete() {

        levelFailComplete.gameObject.SetActive(false);

    }

    

    /// <summary>

    /// Shows the store.

    /// </summary>

    public void showStore() {

        // StoreFromMenu false tells the store it was opened mid-level. Closing it through play
        // then returns here via onStoreClosed.
        Constants.StoreFromMenu = false;

        Constants.Current_Scene = Constants.Android_Scene.STORE;

        aim.SetActive (false);

        

        store.gameObject.SetActive(true);

    }

    #endregion



    #region Shots

    /// <summary>

    /// Shows the distance shot.

    /// </summary>

    public void ShowDistanceShot() {

    }



    /// <summary>

    /// Shows the head shot.

    /// </summary>

    public void ShowHeadShot() {

        headShot.SetActive (true);

        // Grows the hit text to 1.2 over half a second. The completion callback then starts a
        // tween back to scale 1 and hides the text.
        LeanTween.scale (headShot, new Vector2 (1.2f, 1.2f), 0.5f).setOnComplete (onHeadTextShowComplete);

    }

    

    /// <summary>

    /// Shows the wing shot.

    /// </summary>

    public void ShowWingShot() {

        wingShot.SetActive (true);

        LeanTween.scale (wingShot, new Vector2 (1.2f, 1.2f), 0.5f).setOnComplete (onWingTextShowComplete);

    }

    

    /// <summary>

    /// Ons the distance text show complete.

    /// </summary>

    private void onDistanceTextShowComplete() {

        LeanTween.scale (distaceShot, new Vector2 (1f, 1f), 0.4f);

        distaceShot.SetActive (false);

    }

    

    /// <summary>

    /// Ons the head text show complete.

    /// </summary>

    private void onHeadTextShowComplete() {

        LeanTween.scale (headShot, new Vector2 (1f, 1f), 0.4f);

        headShot.SetActive (false);

    }

    

    /// <summary>

    /// Ons the wing text show complete.

    /// </summary>

    private void onWingTextShowComplete() {

        LeanTween.scale (wingShot, new Vector2 (1f, 1f), 0.4f);

        wingShot.SetActive (false);

    }

    #endregion



    #region Pause Page

    /// <summary>

    /// Ons the back pause.

    /// </summary>

    public void onBackPause() {

        // Pause hides the aim, HUD and fire buttons; onPauseNo restores them.
        aim.SetActive(false);

        Methods.pauseGame();

        hudItems.SetActive(false);

        pausePanel.SetActive(true);

        fireButtons.SetActive(false);

    }

    

    /// <summary>

    /// Ons the pause yes.
    /// </summary>

    public void onPauseYes()
	{
		// Leaving to the menu during a promo-tank retry counts the promo as played, so the offer
		// isn't made again.
		if (Constants.shouldShowPromoWeapon && !Constants.hasPlayedWithPromo && Constants.retryWithPromoTank)
		{

			Constants.hasPlayedWithPromo = true;
		}
	
		AdManager.ShowMopub ();
        // The game is resumed before the loading scene is requested so the menu doesn't inherit
        // the paused state.
        Methods.resumeGame();
        SwitchScreenScript.Target = "Menu";
        Application.LoadLevel("LoadingScene");
    }

    

    /// <summary>

    /// Ons the pause no.

    /// </summary>

    public void onPauseNo() {

        Methods.resumeGame();

        disableEnableHudCamera();

        hudItems.SetActive(true);

        fireButtons.SetActive(true);

        aim.SetActive(true);

        pausePanel.SetActive(false);

    }



    /// <summary>

    /// Disables the enable hud camera.

    /// </summary>

    public void disableEnableHudCamera() {

        // Toggling the camera off and on refreshes it after the pause. OR-ing in the HUDLayer bit
        // keeps the HUD visible and changes nothing if the bit is already set.
        hudCamera.enabled = false;

        hudCamera.enabled = true;

        hudCamera.camera.cullingMask |= 1 << LayerMask.NameToLayer("HUDLayer");

    }

    #endregion

}
