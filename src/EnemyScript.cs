using UnityEngine;
using System;

/// <summary>
/// Marks an enemy of the level (ship, SAM, aircraft or land turret). When its HealthController
/// sinks it, the kill is counted for the level and OnEnemyKilled is raised.
/// </summary>
public class EnemyScript : MonoBehaviour
{
	public static event Action OnEnemyKilled;

	private bool isKilled;

	public bool isAlive()
	{
		return !isKilled;
	}

	// An exploding air strike bomb's collider hurts a live enemy it touches, once per bomb.
	void OnTriggerEnter(Collider other)
	{
		if (!isKilled && other.GetComponent<AirStrikeBomb>() != null)
		{
			GetComponent<HealthController>().getHitWithDamage(Constants.AIRSTRIKE_DAMAGE);
		}
	}

	// Sent by HealthController after the hit that destroys this enemy.
	void HealthControllerDeathHook()
	{
		isKilled = true;
		// Counted before the event, so listeners such as the HUD read the new total.
		Constants.LevelKills += 1;
		if (OnEnemyKilled != null)
		{
			OnEnemyKilled();
		}
	}
}
