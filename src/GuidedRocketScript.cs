/*
 * Steers a player-fired homing missile. When it spawns, it picks one target from the tagged
 * aircraft, enemy and SAM objects that lie inside the main camera's view. Each physics step it
 * then drives the missile forward and turns it toward that target. Visible helicopters take
 * priority, and ships are searched only when no helicopter qualified; within each group the
 * nearest object inside the squared-distance limit wins. A collision spawns an explosion, applies
 * the inherited damage and may send an AI unit toward the player tank, and the missile is
 * destroyed five seconds after Start even without a hit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GuidedRocketScript : RocketScript
{
	private AudioClip missileClip;
	public Rigidbody homingMissile; 
	public float missileVelocity = 100f;
	public float turn = 20f; 
	public float fuseDelay;
	public GameObject missileMod;
	public ParticleSystem SmokePrefab;
	private Transform target;
	private GameObject[] Helicopters;
	private GameObject[] Ships;
	private GameObject[] Submarines;
	private Plane[] planes;
	private ArrayList HelicoptersList;
	private ArrayList ShipsList;
	private ArrayList SubmarinesList;
	private bool helicopterFound;
	private bool ShipFound;

	/// <summary>
	/// Negative amounts shrink a target's collider box before the visibility test: Bounds.Expand
	/// adds them to the size, so -3 takes 1.5 units off each side, and an object must overlap the
	/// view by more than that margin to be picked.
	/// </summary>
	public float BoundsExpansionX = -3f;
	public float BoundsExpansionY = -3f;
	public float BoundsExpansionZ = -3f;

	/// <summary>
	/// Tests the shrunk collider bounds against the frustum planes computed in Start, so it must
	/// not run before those planes are set, and the object needs a Collider.
	/// </summary>
	private bool IsVisible(GameObject go)
	{
		Bounds bounds = go.GetComponent<Collider>().bounds;
		bounds.Expand (new Vector3 (BoundsExpansionX, BoundsExpansionY, BoundsExpansionZ)); 
		return GeometryUtility.TestPlanesAABB(planes, bounds);
	}

	void Start (){


		// Boss levels lower the turn limit to 10 degrees per step, giving a wider turning circle,
		// and reset the speed to 100 even if the inspector set another value.
		if (Constants.IsBossLevel) {
			missileVelocity = 100f;
			turn = 10f; 
		}

		// This is compared with squared distances, so 27950 is a radius of about 167 units. Each
		// target taken lowers it, so the nearest qualifying object becomes the target.
		float shortestDistance = 27950;
		float distanceMissile = 0;
		float distanceShip = 0;


		// The planes come from Camera.main at launch only, and the target is chosen once here, so
		// it is not re-chosen if it later leaves the view.
		planes = GeometryUtility.CalculateFrustumPlanes (Camera.main);
	

		//All Helicopters in the map
		Helicopters = GameObject.FindGameObjectsWithTag (Constants.TANK3D_TAG_AIRATTACK);
		//All Bosses in the map
		Ships = GameObject.FindGameObjectsWithTag (Constants.TANK3D_TAG_ENEMY);
		//All  submarines in the map
		Submarines = GameObject.FindGameObjectsWithTag (Constants.TANK3D_TAG_SAM);

		//All Helicopters List
		HelicoptersList = new ArrayList();
		//All Ships List
		ShipsList = new ArrayList();
		//All Submarine List
		SubmarinesList = new ArrayList();
		//The found Helicopters List
		HelicoptersList.AddRange (Helicopters);
		//The found Ships List
		ShipsList.AddRange (Ships);
		//The found Submarines are added to the Ships List
		ShipsList.AddRange (Submarines);
	



		//Looking for Helicopters on the map
		if (HelicoptersList.Count > 0) {
			foreach (GameObject helicopter in HelicoptersList) {
				if (IsVisible (helicopter)) {
					float distanceHelicopter = (helicopter.transform.position - this.transform.position).sqrMagnitude;
					// distanceShip is still 0 at this point, so the second test only rejects a
					// helicopter at exactly the missile's position.
					if (distanceHelicopter < shortestDistance && distanceHelicopter > distanceShip) {
						target = helicopter.transform; 
						shortestDistance = distanceHelicopter;
						helicopterFound = true;
					}
				}
			}
		} 


		//Looking for Enemy Ships on the map
		if (ShipsList.Count > 0 && helicopterFound == false) {
			// Runs only when no helicopter qualified, so a nearer ship never overrides a
			// helicopter target; the submarines were added to ShipsList above and compete here
			// with the enemy ships.
			foreach (GameObject ship_ in ShipsList) {
				if (IsVisible (ship_)) {
					// The ship currently aimed at by TurretAimScript goes through the same
					// nearest-distance test as any other ship, with no extra preference.
					if (TurretAimScript.getTargettedShip () && TurretAimScript.getTargettedShip ().Equals (ship_)){
						distanceShip = (ship_.transform.position - this.transform.position).sqrMagnitude;
						if (distanceShip < shortestDistance && distanceShip > distanceMissile) {
							NavMeshAgent agent = ship_.GetComponent<NavMeshAgent>() ;
							// Candidates whose NavMeshAgent baseOffset is -1 or lower are skipped,
							// leaving the target and shortest distance unchanged.
							if(agent.baseOffset>-1){
								target = ship_.transform; 
								shortestDistance = distanceShip;
							}
						}
					}else{
						distanceShip = (ship_.transform.position - this.transform.position).sqrMagnitude;
						if (distanceShip < shortestDistance && distanceShip > distanceMissile) {
							NavMeshAgent agent = ship_.GetComponent<NavMeshAgent>() ;
							if(agent.baseOffset>-1){
								target = ship_.transform; 
								shortestDistance = distanceShip;
							}
						}
					}
				}
			}
		}


		//Looking for the submarines /Sams on the map
		if (SubmarinesList.Count > 0 && ShipFound == false) {
			foreach (GameObject sub in SubmarinesList) {
				if (IsVisible (sub)) {
					distanceShip = (sub.transform.position - this.transform.position).sqrMagnitude;
					if (distanceShip < shortestDistance && distanceShip > distanceMissile) {
						NavMeshAgent agent = sub.GetComponent<NavMeshAgent>() ;
						if(agent.baseOffset>-1){
							target = sub.transform; 
							shortestDistance = distanceShip;
						}
					}
				}
			}
		}



		// The lifetime timer starts after targeting, whether or not a target was found.
		StartCoroutine (DestroyAfterDelay ());
	}

	IEnumerator DestroyAfterDelay(){
		yield return new WaitForSeconds (5f);
		Destroy (gameObject);

	}

	/// <summary>
	/// Uses only the first contact point: the explosion is placed there and rotated so its up axis
	/// matches the surface normal. The damage value comes from RocketScript.
	/// </summary>
	void OnCollisionEnter(Collision collision){

		ContactPoint contactPoint = collision.contacts [0];
		Quaternion rotation = Quaternion.FromToRotation (Vector3.up, contactPoint.normal);

		//Explosion effect
		Object.Instantiate (explosionParticle, contactPoint.point, rotation);

		KillObject ();

		if (collision.gameObject.CompareTag ("PlayerTank")) {
			GameObject.FindGameObjectWithTag ("cameraholder").GetComponent<CameraEffects> ().hitShakeCamera ();
			collision.gameObject.GetComponent<HealthController> ().getHitWithDamage (damage);


		} else if (collision.gameObject.CompareTag ("EnemyTank")) {
			collision.gameObject.GetComponent<HealthController> ().getHitWithDamage (damage);

			// An enemy tank whose AIController allows it is sent to the player tank's position at
			// the moment of the hit; it does not keep tracking the player afterward.
			if (collision.gameObject.GetComponentInChildren<AIController> ().canTriggerOnHit) {
				Vector3 playerTankCurrentPosition = GameObject.FindGameObjectWithTag ("PlayerTank").transform.position;
				collision.gameObject.GetComponent<NavMeshAgent> ().SetDestination (playerTankCurrentPosition);
			}

		}else if (collision.gameObject.CompareTag ("Submarine")) {
			collision.gameObject.GetComponent<HealthController> ().getHitWithDamage (damage);


			if (collision.gameObject.GetComponentInChildren<AIController> ().canTriggerOnHit) {
				Vector3 playerTankCurrentPosition = GameObject.FindGameObjectWithTag ("PlayerTank").transform.position;
				collision.gameObject.GetComponent<NavMeshAgent> ().SetDestination (playerTankCurrentPosition);
			}
		}else if (collision.gameObject.CompareTag (Constants.TANK3D_TAG_AIRATTACK)) {
			collision.gameObject.GetComponent<HealthController> ().getHitWithDamage (damage);
			// Air units may lack an AIController, and in that case they only take damage.
			bool hasAIController= collision.gameObject.GetComponentInChildren<AIController> () != null;
			if (hasAIController)
			if (collision.gameObject.GetComponentInChildren<AIController> ().canTriggerOnHit) {
				Vector3 playerTankCurrentPosition = GameObject.FindGameObjectWithTag ("PlayerTank").transform.position;
				collision.gameObject.GetComponent<NavMeshAgent> ().SetDestination (playerTankCurrentPosition);
			}
		}

	}

	/// <summary>
	/// Runs each physics step; with no target or rigidbody the method returns before touching the
	/// rigidbody, so it keeps its current motion.
	/// </summary>
	void FixedUpdate()
	{
		if (target == null || homingMissile == null)
		{
			return;
		}

		// Simple completely rudimentary moving towards the direction missile facing
		homingMissile.velocity = transform.forward * missileVelocity ;

		// Velocity follows the current forward before turning, and RotateTowards limits each step
		// to turn degrees, so with turn 20 a target 90 degrees off needs five steps to line up.
		Quaternion _lookRotation = Quaternion.LookRotation (target.position - this.transform.position);
		homingMissile.MoveRotation( Quaternion.RotateTowards(transform.rotation, _lookRotation, turn));

	}

}
