using UnityEngine;
using System.Collections;

/// <summary>
/// Air attacks of a boss level: while it runs, the boss ships fire their turrets at the player every
/// attackInterval seconds (on a boss level ShipController aims them at the player and uses the
/// aerial shot). Its presence makes the level a boss level; killing an enemy ship stops its
/// coroutines.
/// </summary>
public class WWIIBossAirControl : MonoBehaviour
{
	private static WWIIBossAirControl instance;

	public ShipController[] bossShips;
	public float attackInterval = 5f;

	/// <summary>
	/// The boss control of the current scene, or null when the level has no boss.
	/// </summary>
	public static WWIIBossAirControl GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		StartCoroutine(airAttack());
	}

	IEnumerator airAttack()
	{
		while (true)
		{
			yield return new WaitForSeconds(attackInterval);
			foreach (ShipController boss in bossShips)
			{
				if (boss != null && boss.CompareTag(Constants.TANK3D_TAG_ENEMY))
				{
					boss.fireRocket();
				}
			}
		}
	}
}
