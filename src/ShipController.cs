/*
 * Moves a six-wheeled body and fires its weapons. ControlChanged, called every frame by
 * SingleJoyStickController, turns stick input into shared drive and brake torques and rear steer
 * angles, while the move, idle and followTurret methods set per-side torques. FixedUpdate applies
 * both and records the reversing state that the next moveLeft or moveRight reads. LateUpdate
 * points each turret at TurretAimScript's locked target or along toFollow. Firing covers a
 * staggered rocket volley, a guided rocket and a three-jet air strike on the nearest enemies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using P31RestKit;
using System;



/// <summary>
/// Drives a six-wheel body from joystick input and fires its turrets; for the player tag,
/// FixedUpdate gives every wheel the joystick's t_speed and t_brake plus its side's speedLeft or
/// speedRight set by the move methods, which are halved there while a middle wheel is too fast.
/// </summary>
public class ShipController : MonoBehaviour {
	const float steerTorque = 1.0f;
	/// <summary>
	/// In a turn, the side pushing forward gets the high bias and the reversing side gets the low
	/// one. At forwardTorque 500, moveLeft sets left to -500 and right to 500 × 1.05 × 1.1 = 577.5.
	/// </summary>
	const float steerBiasHigh = 1.05f;
	const float steerBiasLow = 1.0f;
	const float tireDispTorque = 10.0f;
	/// <summary>
	/// FixedUpdate halves both side torques on every step in which either middle wheel exceeds this
	/// rpm. The cut compounds, 500 to 250 to 125, until a move method sets the torques again.
	/// </summary>
	const float speedMax = 70.0f;
	
	const float chainBias = 0.1f;
	private float speedLeft;
	private float speedRight;
	private bool backward;
	public float forwardTorque = 500.0f;
	private float backwardTorque = 40.0f;
	public float turretTorque = 0.5f; 
	
	public WheelCollider leftFront, leftMiddle, leftBack;
	public WheelCollider rightFront, rightMiddle, rightBack;
	public GameObject toFollow;
	public TurretController[] shipTurrets;
	public GuidedTurretController guidedTurret;
	
	private ArrayList SteamSprays;
	
	private float movementThreshold = 0.05f;

	private Vector3 startPosition;
	private GameObject _SteeringWheel;
	/// <summary>
	/// ControlChanged drops drive at t_speed_max rpm going forward, or at half of it in reverse.
	/// t_streerAngle is the rear steer angle in degrees per unit of stick x.
	/// </summary>
	public float t_speed_max=10f,t_streerAngle=10f;
	private SmoothFollow CameraObject;
	private GameObject player;
	private GameObject[] Ships;
	private GameObject targetShip;
	private float t_speed,t_brake;
	

	// Use this for initialization
	void Start () {
		CameraObject = UnityEngine.Object.FindObjectOfType<SmoothFollow>();


		Transform[] Sprayers = GetComponentsInChildren<Transform>();
		SteamSprays = new ArrayList();
		
		foreach(Transform sprayer in Sprayers){
			if(sprayer.gameObject.name.Equals("SteamSpray")){
				SteamSprays.Add(sprayer.gameObject);
				
			}
		}
		 player = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER);

		
		startPosition = transform.position;
		rigidbody.centerOfMass = new Vector3(0, -1.8f, 0);
		backwardTorque = forwardTorque * 2 / 3;
		speedLeft = 0;
		speedRight = 0;
		backward = false;
		_SteeringWheel = GameObject.FindWithTag("SteeringWheel");

	}
	// Update is called once per frame
	void Update () {
	}
	
	public void setIdle() {
		speedLeft = 0;
		speedRight = 0;
	}
	
	/// <summary>
	/// Raises the lower side to the higher one, so turning stops but driving continues: left -500
	/// and right 577.5 both become 577.5.
	/// </summary>
	public void setIdleRotation() {
		if(speedLeft>speedRight) {
			speedRight = speedLeft;
		}else {
			speedLeft = speedRight;
		}
	}

	/// <summary>
	/// v1 ends as body yaw minus turret yaw, wrapped into -180..180, and v2 ends as zero. Within 5
	/// degrees the body drives straight; otherwise it turns. Body 350 and turret 10 give 340, which
	/// wraps to -20, so the left side drives forward and the right side back.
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
	
	public void moveLeft() {
		
		// While reversing, both signs swap, so the body rotates the opposite way to the forward
		// case.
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
	public void turnTurretLeft(float factor) {
		toFollow.transform.Rotate(new Vector3(0, -(turretTorque*factor), 0));
	}
	
	public void turnTurretRight(float factor) {
		toFollow.transform.Rotate(new Vector3(0, (turretTorque*factor), 0));
	}
	
	/// <summary>
	/// Runs after Update, so turrets pick up this frame's toFollow turns. Only a ship tagged
	/// Constants.TANK3D_TAG_PLAYER asks for a lock; without one, each turret copies toFollow.
	/// </summary>
	void LateUpdate() {
		foreach(TurretController tc in shipTurrets) {
			GameObject nearestShip=null;
			if(gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
				nearestShip = TurretAimScript.getTargettedShip();

			if(nearestShip==null)
				tc.transform.rotation = toFollow.transform.rotation;
			else
				tc.transform.LookAt(nearestShip.transform);
		}
	}
	
	
	public void fireRocket() {
		
		StartCoroutine (fireRocketCoroutine());
	}

	/// <summary>
	/// Fires one shot per turret, 0.2 seconds apart, each with its own sound and camera shake;
	/// three turrets take 0.6 seconds. On a boss level, enemy turrets first look at the player and
	/// use arialFire.
	/// </summary>
	IEnumerator fireRocketCoroutine(){
		foreach(TurretController tc in shipTurrets) {
			if(gameObject.CompareTag("PlayerTank") && Methods.isSoundEnabled)
			gameObject.GetComponent<AudioSource>().Play();
			if(Constants.IsBossLevel && gameObject.CompareTag(Constants.TANK3D_TAG_ENEMY)){
				tc.transform.LookAt(player.transform);
				tc.arialFire();
			}
			else{
				tc.fire();
			}

			GameObject.FindGameObjectWithTag("cameraholder").GetComponent<CameraEffects>().fireShakeCamera();
			yield return new WaitForSeconds(0.2f);
		}
		yield return null;
	}

	public void fireGuidedRocket() {
		if(gameObject.CompareTag("PlayerTank") && Methods.isSoundEnabled)
		gameObject.GetComponent<AudioSource>().Play();
		guidedTurret.fire();
	
	}

	public void fireAircraft() {
		Ships = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);

		float height = 40.0f;
		GameObject jet = Instantiate(Resources.Load("Prefabs/Jet"), transform.position + CameraObject.transform.forward * -100 + Vector3.up * height, transform.rotation) as GameObject;
		GameObject jet2 = Instantiate(Resources.Load("Prefabs/Jet"), transform.position + CameraObject.transform.forward * (-100 + UnityEngine.Random.Range(-10, -20)) + Vector3.up * (height + UnityEngine.Random.Range(10, 20)) + Vector3.right * UnityEngine.Random.Range(10, 20), transform.rotation) as GameObject;
		GameObject jet3 = Instantiate(Resources.Load("Prefabs/Jet"), transform.position + CameraObject.transform.forward * (-100 + UnityEngine.Random.Range(-10, -20)) + Vector3.up * (height + UnityEngine.Random.Range(-10, -20)) + Vector3.right * UnityEngine.Random.Range(-10, -20), transform.rotation) as GameObject;

		List<GameObject> ships = new List<GameObject>(Ships);
		// Sorts enemies nearest first. Every jet takes the nearest enemy, then jet2 takes the
		// second and jet3 the third when they exist. With two enemies, jet and jet3 share the
		// nearest; with none, no target is set.
		ships.Sort((GameObject p1, GameObject p2) => Vector3.Distance(p1.transform.position, transform.position).CompareTo(Vector3.Distance(p2.transform.position, transform.position)));
		if(ships.Count > 0) {
			jet.GetComponent<AirStrikeJet>().targetShip = ships[0];
			jet2.GetComponent<AirStrikeJet>().targetShip = ships[0];
			jet3.GetComponent<AirStrikeJet>().targetShip = ships[0];
		}
		if(ships.Count > 1) {
			jet2.GetComponent<AirStrikeJet>().targetShip = ships[1];
		}
		if(ships.Count > 2){
			jet3.GetComponent<AirStrikeJet>().targetShip = ships[2];
		}
		
		jet.GetComponent<AirStrikeJet>().Damage = 40;
		jet2.GetComponent<AirStrikeJet>().Damage = 40;
		jet3.GetComponent<AirStrikeJet>().Damage = 40;

		// The jets join this ship's grandparent, so the ship must sit at least two levels deep in
		// the hierarchy.
		jet.transform.parent = gameObject.transform.parent.parent;
		jet2.transform.parent = gameObject.transform.parent.parent;
		jet3.transform.parent = gameObject.transform.parent.parent;

	}

	
	/// <summary>
	/// t_speed is change.y × forwardTorque, and braking applies only when the stick opposes the
	/// middle-left wheel's spin. Rolling forward with y -0.5 at torque 500 gives t_speed -250 and
	/// t_brake 250. At exactly 0 rpm, t_brake keeps its last value.
	/// </summary>
	public void ControlChanged(Vector3 change){
		t_speed = change.y * forwardTorque;
		if (leftMiddle.rpm > 0f) {
			if (change.y < 0) {
				t_brake = Mathf.Abs (change.y) * forwardTorque;
				
			} else {
				
				t_brake = 0f;
			}
		} else if (leftMiddle.rpm < 0f) {
			if (change.y > 0) {
				t_brake = Mathf.Abs (change.y) * forwardTorque;
			} else {
				t_brake = 0f;
			}
		}
		
		// Within ±0.3 the rear wheels centre. Beyond it only the rear wheels steer, against the
		// sign of x: x 0.5 gives -5 degrees at t_streerAngle 10.
		if (change.x > 0.3 || change.x < -0.3f) {
			leftBack.steerAngle = change.x * -t_streerAngle;
			rightBack.steerAngle = change.x * -t_streerAngle;
			
		}else{
			leftBack.steerAngle = 0f;
			rightBack.steerAngle =0f;
		}
		
		// With the defaults, drive stops at 10 rpm forward or -5 rpm in reverse; braking is left
		// as it was.
		if (leftMiddle.rpm >= t_speed_max) {
			t_speed = 0f;
			
		} else if (leftMiddle.rpm <= -(t_speed_max/2)) {
			t_speed = 0f;
			
		}
	}
	
	
	void FixedUpdate() {
		if(CompareTag("PlayerTank")){
			if(Mathf.Abs(rightMiddle.rpm) > speedMax || Mathf.Abs(leftMiddle.rpm) > speedMax) {
				speedLeft /= 2.0f;
				speedRight /= 2.0f;
			}
			
			leftFront.motorTorque=t_speed+speedLeft;
			leftMiddle.motorTorque=t_speed+speedLeft;
			leftBack.motorTorque=t_speed+speedLeft;
			
			rightFront.motorTorque=t_speed+speedRight;
			rightMiddle.motorTorque=t_speed+speedRight;
			rightBack.motorTorque=t_speed+speedRight;
			
			leftFront.brakeTorque=t_brake;
			leftMiddle.brakeTorque=t_brake;
			leftBack.brakeTorque=t_brake;
		
			rightFront.brakeTorque=t_brake;
			rightMiddle.brakeTorque=t_brake;
			rightBack.brakeTorque=t_brake;
			
			backward = false;
			// Both middle wheels must be below -2 rpm; slower reverse spin still counts as
			// forward.
			if(rightMiddle.rpm < -2.0f && leftMiddle.rpm < -2.0f) {
				backward = true;
			}
		}
	}
}
