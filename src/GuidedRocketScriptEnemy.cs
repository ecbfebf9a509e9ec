/*
 * Steers an enemy-fired homing missile at the nearest object tagged as the player. The target is
 * chosen once when the missile spawns, and the missile turns toward it every physics step. It
 * ignores camera visibility and distance limits and sets no lifetime timer of its own. On
 * collision it explodes at the first contact point, applies the inherited damage and may redirect
 * the AI unit that was hit toward the player tank.
 */
using UnityEngine;

public class GuidedRocketScriptEnemy : RocketScript
{
	private AudioClip missileClip;
	public Rigidbody homingMissile; 
	public float missileVelocity = 100f;
	public float turn = 20f; 
	public float fuseDelay;
	public GameObject missileMod;
	public ParticleSystem SmokePrefab;
	private Transform target;

	void Start (){

		//Setting the distance
		float shortestDistance = Mathf.Infinity;
		GameObject[] targets = GameObject.FindGameObjectsWithTag (Constants.TANK3D_TAG_PLAYER);

		foreach (GameObject player in targets) {
			float distance = (player.transform.position - transform.position).sqrMagnitude;
			if (distance < shortestDistance) {
				shortestDistance = distance;
				target = player.transform;
			}
		}
	}

	//Missile collision events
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

			// The AI branches read AIController without checking for it, so the object hit must
			// have one in its children.
			if (collision.gameObject.GetComponentInChildren<AIController> ().canTriggerOnHit) {
				Vector3 playerTankCurrentPosition = GameObject.FindGameObjectWithTag ("PlayerTank").transform.position;
				collision.gameObject.GetComponent<NavMeshAgent> ().SetDestination (playerTankCurrentPosition);
			}

		}else if (collision.gameObject.CompareTag ("Submarine")) {
			collision.gameObject.GetComponent<HealthController> ().getHitWithDamage (damage);

			if(collision.gameObject.GetComponentInChildren<AIController>().canTriggerOnHit){
				Vector3 playerTankCurrentPosition = GameObject.FindGameObjectWithTag ("PlayerTank").transform.position;
				collision.gameObject.GetComponent<NavMeshAgent> ().SetDestination (playerTankCurrentPosition);
			}
		}else if (collision.gameObject.CompareTag (Constants.TANK3D_TAG_AIRATTACK)) {
			collision.gameObject.GetComponent<HealthController> ().getHitWithDamage (damage);
			if (collision.gameObject.GetComponentInChildren<AIController> ().canTriggerOnHit) {
				Vector3 playerTankCurrentPosition = GameObject.FindGameObjectWithTag ("PlayerTank").transform.position;
				collision.gameObject.GetComponent<NavMeshAgent> ().SetDestination (playerTankCurrentPosition);
			}
		}
		
	}
	
	void FixedUpdate()
	{
		if (target == null || homingMissile == null)
		{
			return;
		}

		// Simple completely rudimentary moving towards the direction missile facing
		homingMissile.velocity = transform.forward * missileVelocity ;
		
		// Each step turns at most turn degrees toward the target's current position, so the
		// missile keeps following a moving player.
		Quaternion _lookRotation = Quaternion.LookRotation (target.position - this.transform.position);
		homingMissile.MoveRotation( Quaternion.RotateTowards(transform.rotation, _lookRotation, turn));

	}
	
}
