using UnityEngine;

/// <summary>
/// AI settings of an enemy, on its child named "AIController". HealthController and the rockets read
/// them: a hit unit calls its batch (or batchIdForHelp) for help when it falls to minHealthForHelp
/// or dies, units that canGoForHelp answer by heading for the player, and canTriggerOnHit sends a
/// unit at the player when it is hit. It also opens the enemy ship's fire when the player comes near.
/// </summary>
public class AIController : MonoBehaviour
{
	public bool canCallForHelp;
	public bool canGoForHelp;
	public bool canTriggerOnHit;
	public bool helperIsDifferentBatch;

	public int batchId;
	public int batchIdForHelp;

	public float minHealthForHelp = 30f;

	// Distance at which the ship's guns (ShipFireScript on the enemy) open fire on the player.
	public float fireRange = 60f;

	private ShipFireScript guns;
	private bool firing;

	void Start()
	{
		guns = transform.parent.GetComponent<ShipFireScript>();
	}

	// The guns open fire once the player comes within fireRange and stop when the AI is disabled or
	// removed, as HealthController removes it when the ship sinks.
	void Update()
	{
		GameObject player = Methods.getPlayer();
		if (guns != null && !firing && player != null && Vector3.Distance(player.transform.position, guns.transform.position) <= fireRange)
		{
			firing = true;
			guns.startFiring();
		}
	}

	void OnDisable()
	{
		if (guns != null && firing)
		{
			firing = false;
			guns.stopFiring();
		}
	}
}
