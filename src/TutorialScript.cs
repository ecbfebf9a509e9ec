/*
 * Drives an in-game tutorial as a chain of dialogs. Each step closes through a button handler or a
 * condition polled in Update, and Invoke delays schedule the next step. Gameplay is paused and
 * resumed through the HUD around dialogs, and the bg overlay covers the scene while some of them
 * are open. The airstrike and refill steps also toggle button colliders and pulsing highlights,
 * and HUD events close those steps.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {
	public PlayerScript player;
	public HudScript hud;

	public TextMesh WelcomeText;
	public GameObject bg;
	public AnimateTweenUsingPositionArray welcomeDialog;
	public GameObject moveDialog;
	public GameObject airstrikeDialog;
	public GameObject refillDialog;
	public GameObject tutorialCompleteDialog;

	public GameObject navigationDialogue;

	public GameObject airstrikeArrow;
	public GameObject refillArrow;	
	public GameObject instructionArrow;
	public GameObject AimTexture;
	
	/// <summary>
	/// Each flag is set when its dialog opens and cleared when Update sees the awaited action, so
	/// each check acts once.
	/// </summary>
	bool CanCHeckFingerUp=false;
	bool CanCheckZoom=false;
	bool CanCheckZoomController=false;
	bool CanCheckFire=false;
	bool CanCheckDive=false;

	//Tutorial with Story
	public AnimateTweenUsingPositionArray FireButton;
	public AnimateTweenUsingPositionArray ZoomButton;
	public AnimateTweenUsingPositionArray Fire2;
	public AnimateTweenUsingPositionArray WarningDialogue;
	public AnimateTweenUsingPositionArray AttackDialogue;
	public AnimateTweenUsingPositionArray WarningFire;
	public AnimateTweenUsingPositionArray AttackFire;

	public GameObject Arrow1;
	public GameObject Arrow2;
	public GameObject ArrowZoom;
	public GameObject ArrowZoomOut;
	public GameObject ArrowFire;

	public GameObject btnAirstrike;
	public GameObject btnInVul;
	public GameObject btnMines;
	public GameObject btnHealthUp;
	public GameObject btnPowerUp;

	public GameObject ZoomDialogue;
	public GameObject ZoomInOutDialogue;
	public GameObject FireDialogue;

	public GameObject tutorial2Dialog;
	public GameObject ShootAgainDialogue;

	// Use this for initialization
	void Awake () {
	    // The object starts inactive, so it must be activated from elsewhere, which also
	    // subscribes the HUD handlers in OnEnable.
	    this.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {	

		if(CanCHeckFingerUp){
			if(Input.GetMouseButtonUp(0))
			{
				CanCHeckFingerUp = false;
				navigationDialogue.SetActive(false);
				// Lifting the finger after the navigation prompt moves on to the zoom step 1.5
				// seconds later.
				Invoke("showZoomDialogue",1.5f);
			}
			
		}

		if(CanCheckZoom && Constants.ZoomPressed){
			CanCheckZoom=false;
			ZoomButton.MoveToPostion(1,false,0);
			// Shared flags are cleared once seen, so an earlier press cannot complete a later
			// check.
			Constants.ZoomPressed=false;
			ZoomDialogue.SetActive(false);
			Invoke("ShowZoomInOutDialogue",0.5f);
		}
		
		if(CanCheckZoomController && Constants.ZoomControllerPressed){
			CanCheckZoomController=false;
			Constants.ZoomControllerPressed=false;
			ZoomInOutDialogue.SetActive(false);
			Invoke("ShowFireDialogue",1f);
		}

		if(CanCheckFire && Constants.PlayerHasFired){
			CanCheckFire=false;
			Constants.PlayerHasFired=false;
			FireDialogue.SetActive(false);
			Invoke("ShowFireAgainDialogue",0.5f);
		}

		// CanCheckDive serves both the level 3 and level 5 sequences; whichever attack flag is
		// seen first clears it, so only one attack dialog opens per arming.
		if(CanCheckDive && Constants.FlyingDragonAttackStart){
			CanCheckDive=false;
			Constants.FlyingDragonAttackStart=false;
			AttackDialogue.MoveToPostion(0,false,0,hud.OnPausePressed);
		}

		if(CanCheckDive && Constants.FireDragonAttackStart){
			CanCheckDive=false;
			Constants.FireDragonAttackStart=false;
			AttackFire.MoveToPostion(0,false,0,hud.OnPausePressed);
		}
	}

	void OnEnable(){
		// Subscribed only while enabled; the HUD's shield event drives the airstrike step.
		HudScript.OnShieldPressed += OnAirStrikePressed;
		HudScript.OnRefillBtnPressed += OnRefillPressed;
	}
	
	void OnDisable(){
		// Removes the HUD handlers added in OnEnable.
		HudScript.OnShieldPressed -= OnAirStrikePressed;
		HudScript.OnRefillBtnPressed -= OnRefillPressed;
	}

	void showTutorialTwo(){
		tutorial2Dialog.SetActive(true);
	}

	void onTutorial2DialogPressed(){
		enableAllBtns();
		tutorial2Dialog.SetActive(false);
		hud.OnResumePressed();
		bg.SetActive(false);
	}

	void ShowWelcome(){
		bg.SetActive(true);
		welcomeDialog.MoveToPostion(0,false,0,delegate {PauseHud();});
	}
	void ShowWelcome1(){
		bg.SetActive(true);
		WarningDialogue.MoveToPostion(0,false,0,hud.OnPausePressed);
	}
	void ShowWelcome2(){
		bg.SetActive(true);
		WarningFire.MoveToPostion(0,false,0,hud.OnPausePressed);
	}
	void PauseHud(){
		hud.OnPausePressed();
	}
	
	/// <summary>
	/// Closing the welcome disables the ability buttons' colliders and schedules the movement
	/// dialog two seconds later.
	/// </summary>
	public void OnWelcomeContinuePressed(){
		hud.OnResumePressed();
		welcomeDialog.MoveToPostion(1,false,0);
		bg.SetActive(false);


		hud.onStoreClosed();
		disableAllBtns();
		Invoke("showMovementDialog",2);
	}
	public void showMovementDialog(){
		bg.SetActive(true);
		moveDialog.SetActive(true);
		hud.OnPausePressed();
	}

	public void OnTouchContinuePressed(){
		bg.SetActive(false);
		moveDialog.SetActive(false);
		// Movement is unlocked here, and both the navigation prompt and the turn toward the enemy
		// follow two seconds later.
		player.controlScript.isMovementDisabled = false;
		hud.OnResumePressed();

		Invoke("showNavigationDialogue",2);
		Invoke("seeAtEnemy",2);
		
	}
	public void showNavigationDialogue(){

		navigationDialogue.SetActive(true);
		CanCHeckFingerUp = true;
		
		// Each arrow swings between its x and 50 units left of it, 0.2 seconds each way,
		// repeating.
		LeanTween.moveX(Arrow1,Arrow1.transform.position.x - 50,0.2f).setLoopPingPong();
		LeanTween.moveX(Arrow2,Arrow2.transform.position.x - 50,0.2f).setLoopPingPong();
		
	}
	public void showZoomDialogue(){
		CanCheckZoom=true;
		ZoomDialogue.SetActive(true);
		ZoomButton.MoveToPostion(0,false,0);

		LeanTween.moveX(ArrowZoom,ArrowZoom.transform.position.x - 30,0.5f).setLoopPingPong();

	}
	public void ShowZoomInOutDialogue(){
		CanCheckZoomController=true;
		ZoomInOutDialogue.SetActive(true);

		LeanTween.moveY(ArrowZoomOut,ArrowZoom.transform.position.y - 5,0.5f).setLoopPingPong();
	}
	public void ShowFireDialogue(){
		CanCheckFire=true;
		FireDialogue.SetActive(true);
		Fire2.MoveToPostion(0,false,0);
		
		LeanTween.moveX(ArrowFire,ArrowFire.transform.position.x - 30,0.5f).setLoopPingPong();
	}
	public void ShowFireAgainDialogue(){
		ShootAgainDialogue.SetActive(true);
		// Play stays paused until onShootAgainPressed resumes it through the HUD's pause-cancel
		// handler.
		hud.OnPausePressed();
	}
	public void onShootAgainPressed(){
		hud.onPauseNo();
		ShootAgainDialogue.SetActive(false);
	}
	/// <summary>
	/// Arms the dive check for the attack flags and records the level 3 tutorial as shown.
	/// </summary>
	public void OnLevel3WarningPressed(){
		bg.SetActive(false);
		CanCheckDive=true;
		Methods.resumeGame();

		WarningDialogue.MoveToPostion(1,false,0f);
		PreferenceManager.setLevel3TutorialShown();
	}
	public void OnLevel3AttackPressed(){
		Methods.resumeGame();
		AttackDialogue.MoveToPostion(1,false,0f);

	}
	public void OnLevel5WarningPressed(){
		bg.SetActive(false);
		CanCheckDive=true;
		Methods.resumeGame();

		WarningFire.MoveToPostion(1,false,0f);
		PreferenceManager.setLevel5TutorialShown();
	}
	public void OnLevel5AttackPressed(){
		Methods.resumeGame();
		AttackFire.MoveToPostion(1,false,0f);

	}
	void seeAtEnemy(){

		player.seeAtEnemy();
	}

	/// <summary>
	/// Disables the ability buttons and opens the airstrike dialog five seconds later.
	/// </summary>
	public void spawnEnemiesForTutorial(){
		disableAllBtns();
		Invoke("useAirStrike",5);
	}
	public void useAirStrike(){
		bg.SetActive(true);
		hud.OnPausePressed();
		airstrikeDialog.SetActive(true);
	}


	
	public void OnAirstrikeContinuePressed(){
		// Re-enables only the btnInVul collider and highlights it; setUseEstimatedTime makes the
		// tweens use real time, so they run even while the game is paused.
		enableCollider(btnInVul,true);
		bg.SetActive(false);
		airstrikeDialog.SetActive(false);
		airstrikeArrow.SetActive(true);
			LeanTween.scale(btnInVul,new Vector3(1.2f,1.2f,1.2f),0.2f).setLoopPingPong().setUseEstimatedTime(true);
			LeanTween.moveX(airstrikeArrow,145,0.2f).setLoopPingPong().setUseEstimatedTime(true);
	}
	
	
	/// <summary>
	/// Reached through HudScript.OnShieldPressed; resumes play, removes the highlight and arrow,
	/// and schedules the refill dialog eight seconds later.
	/// </summary>
	public void OnAirStrikePressed(){
		hud.OnResumePressed();
		airstrikeArrow.SetActive(false);
		Invoke("showRefillDialog",8);
		enableCollider(btnInVul,false);
		btnInVul.transform.localScale=Vector3.one;
		LeanTween.cancel(btnInVul);
	}
	public void showRefillDialog(){
		bg.SetActive(true);
		hud.OnPausePressed();
		refillDialog.SetActive(true);
		enableCollider(btnPowerUp,true);
	}
	
	public void OnRefillContinuePressed(){
		enableCollider(btnPowerUp,true);
		bg.SetActive(false);
		refillDialog.SetActive(false);
		refillArrow.SetActive(true);
		LeanTween.scale(btnPowerUp,new Vector3(1.2f,1.2f,1.2f),0.2f).setLoopPingPong().setUseEstimatedTime(true);
		LeanTween.moveX(refillArrow,225,0.2f).setLoopPingPong().setUseEstimatedTime(true);
	}
	
	/// <summary>
	/// Reached through HudScript.OnRefillBtnPressed; mirrors OnAirStrikePressed for the power-up
	/// button and shows the instruction arrow ten seconds later.
	/// </summary>
	public void OnRefillPressed(){
			
			LeanTween.cancel(btnPowerUp);
			btnPowerUp.transform.localScale=Vector3.one;
			enableCollider(btnPowerUp,false);
			hud.OnResumePressed();
			refillArrow.SetActive(false);
			Invoke("showInsctructionDialog",10);
	}
	public void showInsctructionDialog(){
		
		EnemySpawnManager obj = (GameObject.FindGameObjectWithTag("SpawnManager")).GetComponent<EnemySpawnManager>();
		instructionArrow.SetActive(true);
		LeanTween.moveX(instructionArrow,-100,0.2f).setLoopPingPong().setUseEstimatedTime(true);
		hud.OnPausePressed();
	}
	
	/// <summary>
	/// Resumes after the instruction pause and shows the completion dialog three seconds later.
	/// </summary>
	public void OnRojerThat(){
		hud.OnResumePressed();
		instructionArrow.SetActive(false);
		Invoke("showTutorialCompleteDialog",3);
	}
	
	public void showTutorialCompleteDialog(){
		bg.SetActive(true);
		// The tutorial is recorded as shown as soon as the completion dialog opens, before the
		// player dismisses it.
		PreferenceManager.setGameTutorialShown();
		hud.OnPausePressed();
		tutorialCompleteDialog.SetActive(true);
		
	}
	
	public void onTutorialContinuePressed(){
		bg.SetActive(false);
		hud.OnResumePressed();
		tutorialCompleteDialog.SetActive(false);
		// Deactivating this object also runs OnDisable, which removes the HUD handlers.
		this.gameObject.SetActive(false);
		enableAllBtns();
	}
	void disableAllBtns(){
		enableCollider(btnInVul,false);
		enableCollider(btnHealthUp,false);
		enableCollider(btnPowerUp,false);
	}
	public void enableAllBtns(){
		enableCollider(btnInVul,true);
		enableCollider(btnHealthUp,true);
		enableCollider(btnPowerUp,true);
	}
	/// <summary>
	/// Buttons are locked by disabling their colliders, so they stay visible but take no raycast
	/// hits.
	/// </summary>
	void enableCollider(GameObject btn , bool flag){
		btn.collider.enabled=flag;
	}
}
