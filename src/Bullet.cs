using UnityEngine;

/// <summary>
/// A pooled bullet of Canon and Turret. Once spawned it flies straight ahead at shootSpeed;
/// startFollowShot makes it home on a target until it comes within the tolerance, which counts as
/// a hit. A bullet that meets an object of the other side hurts it through its HealthController,
/// leaves explosionPrefab and goes back to the pool; one that hits nothing goes back after lifeTime.
/// </summary>
public class Bullet : MonoBehaviour
{
	public float shootSpeed = 10f;
	public DestroyBullet explosionPrefab;
	public float lifeTime = 3f;
	public float damage = 10f;

	private bool isPlayerBullet = true;
	private bool isFlying;
	private float timeLeft;
	private GameObject followTarget;
	private float followTolerance;

	void OnEnable()
	{
		followTarget = null;
		fire();
	}

	/// <summary>
	/// Sets whose bullet it is and how much it hurts.
	/// </summary>
	public void onSpawn(bool isPlayer, float bulletDamage)
	{
		isPlayerBullet = isPlayer;
		damage = bulletDamage;
	}

	/// <summary>
	/// (Re)starts the straight flight.
	/// </summary>
	public void fire()
	{
		isFlying = true;
		timeLeft = lifeTime;
	}

	public void startFollowShot(GameObject target, float speed, float tolerance)
	{
		followTarget = target;
		shootSpeed = speed;
		followTolerance = tolerance;
		fire();
	}

	void Update()
	{
		if (!isFlying)
		{
			return;
		}

		if (followTarget != null && followTarget.activeSelf)
		{
			transform.LookAt(followTarget.transform);
			if (Vector3.Distance(transform.position, followTarget.transform.position) <= followTolerance)
			{
				hit(followTarget);
				return;
			}
		}
		transform.position += transform.forward * shootSpeed * Time.deltaTime;

		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0)
		{
			isFlying = false;
			this.Recycle();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (!isFlying)
		{
			return;
		}
		// Player bullets hurt anything but the player; enemy bullets hurt only the player.
		if (other.CompareTag(Constants.TANK3D_TAG_PLAYER) != isPlayerBullet && other.GetComponent<HealthController>() != null)
		{
			hit(other.gameObject);
		}
	}

	void hit(GameObject target)
	{
		isFlying = false;
		HealthController health = target.GetComponent<HealthController>();
		if (health != null)
		{
			health.getHitWithDamage(damage);
		}
		explosionPrefab.Spawn(transform.position, transform.rotation).playAnim();
		this.Recycle();
	}
}
