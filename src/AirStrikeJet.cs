using UnityEngine;

/// <summary>
/// A jet of the player's aircraft attack (Resources "Prefabs/Jet"). It flies at its target ship,
/// hits it once through the target's HealthController when it comes within hitDistance, then flies
/// on and is removed after lifeTime. Without a target it just flies past.
/// </summary>
public class AirStrikeJet : MonoBehaviour
{
	public GameObject targetShip;
	public float Damage;

	public float speed = 60f;
	public float hitDistance = 5f;
	public float lifeTime = 8f;

	private bool hasHit;

	void Start()
	{
		Destroy(gameObject, lifeTime);
	}

	void Update()
	{
		if (!hasHit && targetShip != null)
		{
			transform.LookAt(targetShip.transform);
			if (Vector3.Distance(transform.position, targetShip.transform.position) <= hitDistance)
			{
				hasHit = true;
				EffectsManager.GetInstance().AnimateBlast(targetShip);
				targetShip.GetComponent<HealthController>().getHitWithDamage(Damage);
			}
		}
		transform.position += transform.forward * speed * Time.deltaTime;
	}
}
