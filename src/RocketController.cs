using UnityEngine;

/// <summary>
/// A rocket launcher. Each shot spawns rocketPrefab (which carries a RocketScript) at the launcher,
/// gives it this launcher's damage and sends it off at launchSpeed.
/// </summary>
public class RocketController : MonoBehaviour
{
	public GameObject rocketPrefab;
	public float damage = 10f;
	public float launchSpeed = 100f;
	// A rocket that hits nothing is removed after this many seconds.
	public float rocketLifeTime = 10f;

	/// <summary>
	/// Fires a rocket the way the launcher faces.
	/// </summary>
	public void fire()
	{
		launch(transform.rotation);
	}

	/// <summary>
	/// Boss-level shot: fires a rocket straight at the player, whichever way the launcher faces.
	/// </summary>
	public void arialFire()
	{
		GameObject player = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER);
		launch(Quaternion.LookRotation(player.transform.position - transform.position));
	}

	void launch(Quaternion rotation)
	{
		GameObject rocket = Instantiate(rocketPrefab, transform.position, rotation) as GameObject;
		rocket.GetComponent<RocketScript>().damage = damage;

		// The rocket starts inside its own ship, so it must not hit the ship that fired it.
		Collider rocketCollider = rocket.GetComponent<Collider>();
		for (Transform part = transform; part != null; part = part.parent)
		{
			if (part.collider != null)
			{
				Physics.IgnoreCollision(rocketCollider, part.collider);
			}
		}

		rocket.GetComponent<Rigidbody>().velocity = rocket.transform.forward * launchSpeed;
		Destroy(rocket, rocketLifeTime);
	}
}
