/*
 * Drives a six-wheeled body with side torques alone. The move, idle and followTurret methods set
 * speedLeft and speedRight. For objects tagged "PlayerTank", FixedUpdate copies them to each
 * side's three wheels, halves them while a middle wheel is too fast, and records whether the body
 * is reversing for the next moveLeft or moveRight. Turrets copy toFollow's rotation each
 * LateUpdate, and fireRocket fires them all at once.
 */
using UnityEngine;
using P31RestKit;

public class TankController : MonoBehaviour {
	const float steerTorque = 1.0f;
	const float steerBiasHigh = 1.05f;
	const float steerBiasLow = 1.0f;
	const float tireDispTorque = 10.0f;
	const float turretTorque = 0.5f;
	const float speedMax = 70.0f;
	const float chainBias = 0.1f;
	private float speedLeft;
	private float speedRight;
	private bool backward;
	public float forwardTorque = 500.0f;
	private float backwardTorque = 40.0f;
	
	public WheelCollider leftFront, leftMiddle, leftBack;
	public WheelCollider rightFront, rightMiddle, rightBack;
	public GameObject toFollow;
	public TurretController[] shipTurrets;
	
	void Start() {
		rigidbody.centerOfMass = new Vector3(0, -1.8f, 0);
		// Reverse torque is two thirds of forward: 500 gives about 333.3.
		backwardTorque = forwardTorque * 2 / 3;
		speedLeft = 0;
		speedRight = 0;
		backward = false;
	}
	
	public void setIdle() {
		speedLeft = 0;
		speedRight = 0;
	}

	/// <summary>
	/// Takes body yaw minus turret yaw, wrapped into -180..180, and sets v2 to zero. Within 5
	/// degrees the body drives straight; otherwise it turns. Body 10 and turret 40 give -30, so the
	/// left side drives forward and the right side back.
	/// </summary>
	public void followTurret() {
		float v1, v2;
		v1 = (transform.rotation.eulerAngles.y +360) % 360;
		v2 = (toFollow.transform.rotation.eulerAngles.y + 360) % 360;
		v1 = v1 - v2;
		v2 = v2 - v2;
		
		if(v1 < -180) {
			v1 += 360;
		}
		if(v1 > 180) {
			v1 -= 360;
		}
		
		if(v2 + 5 > Mathf.Abs(v1)) {
			moveForward();
		}else if(v1 > v2) {
			speedLeft = -forwardTorque * steerTorque * steerBiasLow;
			speedRight = forwardTorque * steerTorque * steerBiasHigh * 1.1f;
		}else if(v1 < v2) {
			speedLeft = forwardTorque * steerTorque * steerBiasHigh;
			speedRight = -forwardTorque * steerTorque * steerBiasLow;
		}
	}
	
	public void moveForward() {
		speedLeft = forwardTorque;
		speedRight = forwardTorque;
	}
	
	public void moveBackward() {
		speedLeft = -backwardTorque;
		speedRight = -backwardTorque;
	}
	
	/// <summary>
	/// At forwardTorque 500, turning left sets left to -500 and right to 577.5; reversing swaps
	/// both signs.
	/// </summary>
	public void moveLeft() {
		if(!backward) {
			speedLeft = -forwardTorque * steerTorque * steerBiasLow;
			speedRight = forwardTorque * steerTorque * steerBiasHigh  * 1.1f;
		}else {
			speedLeft = forwardTorque * steerTorque * steerBiasLow;
			speedRight = -forwardTorque * steerTorque * steerBiasHigh  * 1.1f;
		}
	}
	
	public void moveRight() {
		if(!backward) {
			speedLeft = forwardTorque * steerTorque * steerBiasHigh;
			speedRight = -forwardTorque * steerTorque * steerBiasLow;
		}else {
			speedLeft = -forwardTorque * steerTorque * steerBiasHigh;
			speedRight = forwardTorque * steerTorque * steerBiasLow;
		}
	}
	
	public void turnTurretLeft() {
		toFollow.transform.Rotate(new Vector3(0, -turretTorque, 0));
	}
	
	public void turnTurretRight() {
		toFollow.transform.Rotate(new Vector3(0, turretTorque, 0));
	}
	
	void LateUpdate() {
		foreach(TurretController tc in shipTurrets) {
			tc.transform.rotation = toFollow.transform.rotation;
		}
	}
	
	public void fireRocket() {
		
		if(gameObject.CompareTag("PlayerTank"))
			gameObject.GetComponent<AudioSource>().Play();
		// Every turret fires in the same frame, after a single sound play.
		foreach(TurretController tc in shipTurrets) {
			tc.fire();
		}
	}
	
	void FixedUpdate() {
		if(CompareTag("PlayerTank")){
		// The halving repeats on every physics step above 70 rpm, so 500 falls to 250 and then 125
		// until a move method sets the torques again.
		if(Mathf.Abs(rightMiddle.rpm) > speedMax || Mathf.Abs(leftMiddle.rpm) > speedMax) {
			speedLeft = speedLeft / 2.0f;
			speedRight = speedRight / 2.0f;
		}
		
		leftFront.motorTorque = speedLeft;
		leftMiddle.motorTorque = speedLeft;
		leftBack.motorTorque = speedLeft;
		
		rightFront.motorTorque = speedRight;
		rightMiddle.motorTorque = speedRight;
		rightBack.motorTorque = speedRight;
		
		backward = false;
			// Reversing needs both middle wheels below -2 rpm.
			if(rightMiddle.rpm < -2.0f && leftMiddle.rpm < -2.0f) {
				backward = true;
			}
		}
	}
}
