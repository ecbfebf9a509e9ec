/*
 * Groups up to three rocket launchers on a turret. Start finds the player by tag and gives each
 * assigned launcher this turret's damage, and the public methods aim, fire or air-fire every
 * assigned launcher, skipping empty slots.
 */
using UnityEngine;

public class TurretController : MonoBehaviour {
	public RocketController rocketController_01;
	public RocketController rocketController_02;
	public RocketController rocketController_03;
	private GameObject player;
	public float turretDamage =10.0f;
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag (Constants.TANK3D_TAG_PLAYER);
		if (rocketController_01 != null) {
				rocketController_01.damage = turretDamage;
		}
		if (rocketController_02!= null) {
			rocketController_02.damage = turretDamage;
		}
		if (rocketController_03!= null) {
			rocketController_03.damage = turretDamage;
		}
	}
	/// <summary>
	/// Uses the player found in Start, so it must not be called before Start has run.
	/// </summary>
	public void TargetPlayer(){
		if (rocketController_01 != null) {
			rocketController_01.transform.LookAt (player.transform);
		}
		if (rocketController_02!= null) {
			rocketController_02.transform.LookAt (player.transform);
		}
		if (rocketController_03!= null) {
			rocketController_03.transform.LookAt (player.transform);
		}
	}
	// Update is called once per frame
	void Update () {}
	public void fire(){
		if (rocketController_01 != null) {
			rocketController_01.fire ();
		}
		if (rocketController_02!= null) {
			rocketController_02.fire ();
		}
		if (rocketController_03!= null) {
			rocketController_03.fire ();
		}
	}
	public void arialFire(){
		if (rocketController_01 != null) {
			rocketController_01.arialFire ();
		}
		if (rocketController_02!= null) {
			rocketController_02.arialFire ();
		}
		if (rocketController_03!= null) {
			rocketController_03.arialFire ();
		}
	}
	/// <summary>
	/// Rotates about the local Y axis by turretTorque degrees per call, so the rate at which it is
	/// called sets the turning speed.
	/// </summary>
	public void turnTurret(float turretTorque){
		this.gameObject.transform.Rotate (new Vector3 (0, turretTorque, 0));
	}

}
