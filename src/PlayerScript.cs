using UnityEngine;
using System;

/// <summary>
/// The player ship's battle state: health and shield. The ship's HealthController holds the health
/// and takes the hits; this script reads it as a 0..100 percentage, lets the shield absorb hits,
/// keeps the HUD bar in step and raises OnGameOver when the ship is sunk.
/// </summary>
public class PlayerScript : MonoBehaviour
{
	public static event Action OnShieldDisaled;
	public static event Action OnGameOver;

	// Movement lock the tutorial releases once the player has read the controls.
	public PlayerControlScript controlScript;

	public float shieldTime = 10f;

	private HealthController healthController;
	private ShipController ship;
	private HudScript hud;
	private bool isShieldOn;
	private bool isDead;
	// Health after the last hit the shield let through, restored when the shield absorbs a hit.
	private float lastHealth;

	void Start()
	{
		healthController = GetComponent<HealthController>();
		ship = GetComponent<ShipController>();
		controlScript = GetComponent<PlayerControlScript>();
		hud = FindObjectOfType<HudScript>();
		lastHealth = healthController.health;
		updatePlayerDetails();
	}

	/// <summary>
	/// Re-reads what the store can change: the selected ship's weapon damage goes to its turrets and
	/// launchers, and the HUD bar is redrawn.
	/// </summary>
	public void updatePlayerDetails()
	{
		float damage = PreferenceManager.getAirGunDamage(PreferenceManager.getSelectedGun() - 1);

		foreach (TurretController turret in GetComponentsInChildren<TurretController>())
		{
			turret.turretDamage = damage;
		}
		foreach (GuidedTurretController turret in GetComponentsInChildren<GuidedTurretController>())
		{
			turret.turretDamage = damage;
		}
		foreach (RocketController launcher in GetComponentsInChildren<RocketController>())
		{
			launcher.damage = damage;
		}
		refreshBars();
	}

	/// <summary>
	/// Turns on the shield for shieldTime seconds; OnShieldDisaled is raised when it ends.
	/// </summary>
	public void enableShield()
	{
		isShieldOn = true;
		lastHealth = healthController.health;
		CancelInvoke("disableShield");
		Invoke("disableShield", shieldTime);
	}

	void disableShield()
	{
		isShieldOn = false;
		if (OnShieldDisaled != null)
		{
			OnShieldDisaled();
		}
	}

	/// <summary>
	/// Health as a percentage of the ship's total, 0..100.
	/// </summary>
	public float getHealth()
	{
		return healthController.health / healthController.TotalHealth * 100f;
	}

	/// <summary>
	/// Sets health as a percentage of the ship's total, e.g. 100 for a full refill.
	/// </summary>
	public void setHealth(int percent)
	{
		healthController.health = percent / 100f * healthController.TotalHealth;
		lastHealth = healthController.health;
		refreshBars();
	}

	public bool isPlayerDead()
	{
		return isDead;
	}

	/// <summary>
	/// Turns the ship's turret toward the nearest enemy ship.
	/// </summary>
	public void seeAtEnemy()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
		GameObject nearest = null;
		float nearestDistance = Mathf.Infinity;
		foreach (GameObject enemy in enemies)
		{
			float distance = (enemy.transform.position - transform.position).sqrMagnitude;
			if (distance < nearestDistance)
			{
				nearestDistance = distance;
				nearest = enemy;
			}
		}
		if (nearest == null)
		{
			return;
		}

		Transform turret = ship.toFollow.transform;
		Vector3 direction = nearest.transform.position - turret.position;
		// Only the heading changes; the turret stays level.
		direction.y = 0;
		turret.rotation = Quaternion.LookRotation(direction);
	}

	/// <summary>
	/// Enemy ship rockets (pooled ShipRocketScript) hit the player here; the damage goes through
	/// the HealthController like every other hit.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		ShipRocketScript rocket = other.GetComponent<ShipRocketScript>();
		if (rocket == null)
		{
			return;
		}
		EffectsManager.GetInstance().AnimateBlast(rocket.gameObject);
		healthController.getHitWithDamage(rocket.getDamage());
		rocket.Recycle();
	}

	// Sent by HealthController after a hit that leaves the ship afloat.
	void HealthControllerHitHook()
	{
		if (isShieldOn)
		{
			healthController.health = lastHealth;
		}
		lastHealth = healthController.health;
		refreshBars();
	}

	// Sent by HealthController after the hit that sinks the ship.
	void HealthControllerDeathHook()
	{
		if (isShieldOn)
		{
			// The shield takes the blow: the death sequence HealthController has just scheduled is
			// called off and the ship keeps its health.
			healthController.CancelInvoke("DelayedDestroy");
			healthController.collider.enabled = true;
			healthController.health = lastHealth;
			refreshBars();
			return;
		}
		if (isDead)
		{
			return;
		}
		isDead = true;
		refreshBars();
		if (OnGameOver != null)
		{
			OnGameOver();
		}
	}

	/// <summary>
	/// Shows the current health on the HealthController's slider and on the HUD bar.
	/// </summary>
	void refreshBars()
	{
		// Before HealthController.Start the total is not known yet and the health is still full.
		float fraction = 1f;
		if (healthController.TotalHealth > 0)
		{
			fraction = Mathf.Max(healthController.health, 0f) / healthController.TotalHealth;
		}
		if (healthController.HealthBarSlider != null)
		{
			healthController.HealthBarSlider.GetComponent<UISlider>().value = fraction;
		}
		hud.updateHealthBar(fraction);
	}
}
