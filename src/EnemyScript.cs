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
