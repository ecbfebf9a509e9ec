/*
 * Handles the fire, guided-fire, air-strike, zoom and reset buttons according to the name of the
 * clicked GameObject. Each fire kind has its own ready flag and timer: firing clears the flag,
 * zeroes the timer and the shared reload bar, and calls the matching method on every
 * ShipController tagged PlayerTank. Update then adds frame time until the timer reaches
 * rateOfFire. Guided and air-strike fires also raise static events.
 */
using UnityEngine;

public class tempEvent : MonoBehaviour {
	[SerializeField] private UISprite reloadBar;
	public float rateOfFire = 3f;
	private float reloadTime = 3f;
	private float reloadTimeGuided = 10f;
	private float reloadTimeAircraft = 20f;
	private bool canFire = true;
	private bool canFireGuided = true;
	private bool canFireAircraft = true;
	/// <summary>
	/// Initialised with empty delegates, so raising them needs no null check when nothing has
	/// subscribed.
	/// </summary>
	public static event System.Action OnGuidedFire = delegate { };
	public static event System.Action OnAirStrike = delegate { };
	void OnClick () {
		if (gameObject.name.Equals ("fireBTN")) {
			GameObject[] tanks  = GameObject.FindGameObjectsWithTag("PlayerTank");

			foreach (var tank in tanks) {
				fireButton ();
			}
		}
		if (gameObject.name.Equals ("fireGuidedBTN")) {
			GameObject[] tanks  = GameObject.FindGameObjectsWithTag("PlayerTank");
			
			foreach (var tank in tanks) {
				fireGuidedButton();
			}		}
		if (gameObject.name.Equals ("AircraftBTN")) {
			GameObject[] tanks  = GameObject.FindGameObjectsWithTag("PlayerTank");
			
			foreach (var tank in tanks) {
				AircraftButton();
			}		}
		if (gameObject.name.Equals ("ZoomButton")) {
			GameObject.FindGameObjectWithTag("cameraholder").GetComponent<CameraEffects>().changeZoom();
		} else if (gameObject.name.Equals ("ResetButton")) {
			// Loads the scene at build index 0.
			Application.LoadLevel(0); 
		}
	}
	public void fireButton(){
		if (!canFire) {
			return;
		} else {
			canFire = false;
			// The timer restarts at 0; with rateOfFire at 3, Update sets canFire back to true
			// after about 3 seconds of frames.
			reloadTime = 0;	
			reloadBar.fillAmount =0;
			GameObject[] tanks  = GameObject.FindGameObjectsWithTag("PlayerTank");
			
			foreach (var tank in tanks) {
			tank.GetComponent<ShipController>().fireRocket ();
			}
		}
	}
	public void fireGuidedButton(){
		if (!canFireGuided) {
			return;
		} else {
			canFireGuided = false;
			reloadTimeGuided = 0;	
			reloadBar.fillAmount =0;
			GameObject[] tanks  = GameObject.FindGameObjectsWithTag("PlayerTank");
			
			foreach (var tank in tanks) {
				tank.GetComponent<ShipController>().fireGuidedRocket ();
			}
			OnGuidedFire();
		}
	}
	public void AircraftButton(){
		if (!canFireAircraft) {
			return;
		} else {
			canFireAircraft = false;
			reloadTimeAircraft = 0;	
			reloadBar.fillAmount =0;
			GameObject[] tanks  = GameObject.FindGameObjectsWithTag("PlayerTank");
			
			foreach (var tank in tanks) {
				tank.GetComponent<ShipController>().fireAircraft ();
			}
			OnAirStrike();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (canFire != true) {
			this.reloadTime += Time.deltaTime;	
			// All three timers write to the same bar, so while more than one is reloading the bar
			// shows the last one checked in this method.
			reloadBar.fillAmount = reloadTime/rateOfFire;
			if(reloadTime >= rateOfFire){
				canFire = true;
				reloadBar.fillAmount =1;
			}
		}
		if (canFireGuided != true) {
			this.reloadTimeGuided += Time.deltaTime;	
			reloadBar.fillAmount = reloadTimeGuided/rateOfFire;
			if(reloadTimeGuided >= rateOfFire){
				canFireGuided = true;
				reloadBar.fillAmount =1;
			}
		}
		if (canFireAircraft != true) {
			this.reloadTimeAircraft += Time.deltaTime;	
			reloadBar.fillAmount = reloadTimeAircraft/rateOfFire;
			if(reloadTimeAircraft >= rateOfFire){
				canFireAircraft = true;
				reloadBar.fillAmount =1;
			}
		}
	}
	/// <summary>
	/// Loads the scene by name, whereas the ResetButton branch of OnClick loads build index 0.
	/// </summary>
	public void reset(){
		Application.LoadLevel ("ShipLevel");
	}
	public void zoom(){
		GameObject.FindGameObjectWithTag("cameraholder").GetComponent<CameraEffects>().changeZoom();
	}
}
