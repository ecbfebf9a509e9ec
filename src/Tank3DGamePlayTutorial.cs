/*
 * Runs the in-game tutorial once, on the first play, as a chain of steps driven by checkpoint
 * triggers, turret events, zoom changes and target deaths. Checkpoint 0 starts the left-then-right
 * turret drill. Finishing the drill, or reaching checkpoint 1 while it still runs, shows Tank1 and
 * teaches firing. Killing Tank1 starts the zoom step and waits for Tank2, and the first zoom-in
 * teaches firing while zoomed. Killing Tank2 shows Tank3, and killing Tank3 hides the text panel.
 * Each step swaps which hint arrows and buttons are visible and types a new message into
 * TutorialText.
 */
using UnityEngine;
using System.Collections;

public class Tank3DGamePlayTutorial : MonoBehaviour {

	public Transform ButtonFire;
	public Transform ButtonZoom;
	public Transform ButtonPause;

	public Transform Tank1;
	public Transform Tank2;
	public Transform Tank3;
	public Transform TankEncounter1;
	public Transform TankEncounter2;
	public Transform TankEncounter3;
	public Transform TankEncounter0;

	public Transform ArrowAnimator;
	public Tank3DTurretRotationMonitor TurretMonitor;
	public TextMesh TutorialText;

	public Transform FireButton;
	public Transform ZoomButton;

	public Transform Left;
	public Transform Right;

	public Transform JoystickPressArrow;
	public Transform ZoomArrow;

	private bool ZoomDone;

	private IEnumerator routine;

	void OnEnable() {
		Tank3DEncounter.OnTankEncounter += OnTankEncounter;
		CameraEffects.OnZoomChanged += OnZoomChanged;

		Constants.isBackButtonDisabled = true;
	}

	void OnDisable() {
		Tank3DEncounter.OnTankEncounter -= OnTankEncounter;
		CameraEffects.OnZoomChanged -= OnZoomChanged;

		Constants.isBackButtonDisabled = false;
	}
	
	void Start () {
		// The tutorial runs only when the saved flag is unset. The flag is saved at once, so
		// quitting partway still skips the tutorial next time. Otherwise the whole object switches
		// off, which also removes its handlers through OnDisable.
		if(!Tank3DMenuTutorialManager.IsPrePlayTutorialDone()){
			ButtonPause.gameObject.SetActive(false);
			Tank3DMenuTutorialManager.SetPrePlayTutorialDone(1);
		} else {
			this.gameObject.SetActive(false);
			return;
		}

		SetText("Use Joystick to maneuvre ship along the arrow trail");
		ButtonFire.gameObject.SetActive(false);
		ButtonZoom.gameObject.SetActive(false);

		JoystickPressArrow.gameObject.SetActive(true);
		// setLoopClamp replays the 80-unit upward slide from its start every 0.75 seconds until
		// the arrow is hidden.
		LeanTween.moveLocal(JoystickPressArrow.gameObject, JoystickPressArrow.localPosition + Vector3.up*80, 0.75f).setLoopClamp();

		Constants.isBackButtonDisabled = true;
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Raising drag to 10 for one second brakes the player's rigidbody, and then the saved drag
	/// value is put back.
	/// </summary>
	IEnumerator stopship() {
		GameObject ship = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER);
		float orignalDrag = ship.rigidbody.drag;
		ship.rigidbody.drag = 10;
		yield return new WaitForSeconds(1);
		ship.rigidbody.drag = orignalDrag;
	}

	/// <summary>
	/// Each checkpoint object is hidden once it is reached. Id 0 starts the turret drill and
	/// unlocks checkpoint 1. Id 1 may skip the drill. Id 2 starts the zoom step.
	/// </summary>
	void OnTankEncounter(int id) {
		if(id==0){
			TankEncounter0.gameObject.SetActive(false);
			TurretMonitor.gameObject.SetActive(true);
			// OnLeftDone later swaps this handler for OnRightDone, so the drill steps arrive
			// strictly in order.
			Tank3DTurretRotationMonitor.OnLeftDone += OnLeftDone;
			JoystickPressArrow.gameObject.SetActive(false);
			SetText("Drag your finger left to rotate turret to its left");
			Left.gameObject.SetActive(true);
			LeanTween.moveLocal(Left.gameObject, Left.localPosition - Vector3.right * 80, 0.5f).setLoopClamp();
			Tank3.gameObject.SetActive(false);
			TankEncounter1.gameObject.SetActive(true);
			GAManager.LogDesignEvent("Welcome:Play:Joystick");
			StartCoroutine(stopship());
		}

		if(id==1){
			TankEncounter1.gameObject.SetActive(false);
			// If the turret drills are still running and the first target is alive at checkpoint 1,
			// the drills are dropped and fire training starts directly.
			if(TurretMonitor.gameObject.activeSelf && Tank1 && Tank1.GetComponent<HealthController>().health > 0){
				ByPassLeftRightTurret();
			}
		}

		if(id==2){
			ZoomButton.gameObject.SetActive(true);
			TankEncounter2.gameObject.SetActive(false);
			IntroduceZoom();
		}
	}

	void OnLeftDone() {
		Left.gameObject.SetActive(false);
		Right.gameObject.SetActive(true);

		Tank3DTurretRotationMonitor.OnLeftDone -= OnLeftDone;
		Tank3DTurretRotationMonitor.OnRightDone += OnRightDone;
	}

	/// <summary>
	/// Ends the drill and starts fire training. Tank1 appears, and WaitTankKill(1) waits for its
	/// death before moving on.
	/// </summary>
	void OnRightDone() {
		Right.gameObject.SetActive(false);
		Tank3DTurretRotationMonitor.OnRightDone -= OnRightDone;

		TurretMonitor.gameObject.SetActive(false);
		Tank1.gameObject.SetActive(true);
		StartCoroutine(WaitTankKill(1));
		ButtonFire.gameObject.SetActive(true);

		SetText("Aim and hit fire button to eliminate enemy");
		FireButton.gameObject.SetActive(true);
		LeanTween.scale(FireButton.gameObject, (Vector2.one*0.7f), 0.5f).setLoopPingPong();
	}

	/// <summary>
	/// Has the same effect as OnRightDone, but it removes both handlers because either one may
	/// still be subscribed. Removing a handler that is absent does nothing.
	/// </summary>
	void ByPassLeftRightTurret(){
		Left.gameObject.SetActive(false);
		Right.gameObject.SetActive(false);

		Tank3DTurretRotationMonitor.OnLeftDone -= OnLeftDone;
		Tank3DTurretRotationMonitor.OnRightDone -= OnRightDone;

		TurretMonitor.gameObject.SetActive(false);
		Tank1.gameObject.SetActive(true);
		StartCoroutine(WaitTankKill(1));
		ButtonFire.gameObject.SetActive(true);

		
		SetText("Aim and hit fire button to eliminate enemy");
		FireButton.gameObject.SetActive(true);
		LeanTween.scale(FireButton.gameObject, (Vector2.one*0.7f), 0.5f).setLoopPingPong();
	}

	/// <summary>
	/// Polls every 2 seconds until the target's health is 0 or below, or its Transform is
	/// destroyed. Then it advances: 1 leads to the zoom step, 2 shows Tank3 and chains to 3, and 3
	/// hides the text panel, ending the tutorial.
	/// </summary>
	IEnumerator WaitTankKill(int id)
	{
		if(id == 1){
			while(Tank1 && Tank1.GetComponent<HealthController>().health > 0){
				yield return new WaitForSeconds(2.0f);
			}

			FireButton.gameObject.SetActive(false);
			TankEncounter2.gameObject.SetActive(true);
			// Adding an int to the string appends its digit, so the event name ends in FireShip1.
			GAManager.LogDesignEvent("Welcome:Play:Joystick:" + "FireShip" + 1);
			ContinuePath();
		}

		if(id==2){
			while(Tank2 && Tank2.GetComponent<HealthController>().health > 0){
				yield return new WaitForSeconds(2.0f);
			}
			GAManager.LogDesignEvent("Welcome:Play:Joystick:" + "FireShip" + 1 + ":ZoomTarget:" + "FireShip" + 2);
			FireButton.gameObject.SetActive(false);
			ButtonFire.gameObject.SetActive(true);
			SetText("Move forward and Eliminate the last ship now");

			TankEncounter3.gameObject.SetActive(false);
			Tank3.gameObject.SetActive(true);

			StartCoroutine(WaitTankKill(3));
		}

		if(id==3){
			while(Tank3 && Tank3.GetComponent<HealthController>().health > 0){
				yield return new WaitForSeconds(2.0f);
			}
			GAManager.LogDesignEvent("Welcome:Play:Joystick:" + "FireShip" + 1 + ":ZoomTarget:" + "FireShip" + 2 + ":" + "FireShip" + 3);
			GAManager.LogDesignEvent("Welcome:Play:Joystick:" + "FireShip" + 1 + ":ZoomTarget:" + "FireShip" + 2 + ":" + "FireShip" + 3 + ":Result");
			ZoomArrow.gameObject.SetActive(false);
			FireButton.gameObject.SetActive(false);
			TutorialText.transform.parent.gameObject.SetActive(false);
		}
	}

	void ContinuePath() {
		ZoomButton.gameObject.SetActive(true);
		TankEncounter2.gameObject.SetActive(false);
		IntroduceZoom();
	}

	void IntroduceZoom() {
		StartCoroutine(WaitTankKill(2));
		ZoomArrow.gameObject.SetActive(true);
		LeanTween.scale(ZoomArrow.gameObject, (Vector2.one*0.7f), 0.5f).setLoopPingPong();
		SetText("Hit Zoom button to target farther enemies");
		FireButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// Reacts only to the first zoom-in. Zoom-outs before it are ignored, and once ZoomDone is set
	/// every later change is ignored.
	/// </summary>
	void OnZoomChanged(bool isZoomed) {
		if(ZoomDone){
			return;
		}

		if(isZoomed){
			ButtonFire.gameObject.SetActive(true);
			SetText("While in zoom, aim and press fire button to eliminate enemy threat");
			ZoomArrow.gameObject.SetActive(false);

			FireButton.gameObject.SetActive(true);

			LeanTween.scale(FireButton.gameObject, (Vector2.one*0.7f), 0.5f).setLoopPingPong();
			ZoomDone = true;
			GAManager.LogDesignEvent("Welcome:Play:Joystick:" + "FireShip" + 1 + ":ZoomTarget");
		}
	}

	/// <summary>
	/// Stops any message still being typed, so two coroutines never write TutorialText at once. The
	/// value 28 serves both as the argument to ResolveTextSize and as the typing speed.
	/// </summary>
	void SetText(string text) {
		if(routine != null){
			StopCoroutine(routine);
		}
		routine = AnimateText(Constants.ResolveTextSize(text, 28), 28);
		StartCoroutine(routine);
	}
	
	IEnumerator AnimateText(string text, int speed) {
		int length=1;
		while (length<=text.Length) {
			TutorialText.text = text.Substring(0, length++);
			yield return new WaitForSeconds(1.0f/speed);
		}
	}
}
