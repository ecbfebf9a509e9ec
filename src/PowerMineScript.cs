using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The mines power. deployMines drops mineCount mines in a ring around the player; a mine goes off
/// when a living enemy comes within triggerRadius, damaging every enemy within blastRadius with the
/// damage of the player's mines level. Mines that catch nothing are removed after mineLifeTime.
/// </summary>
public class PowerMineScript : MonoBehaviour
{
	public int mineCount = 4;
	public float ringRadius = 8f;
	public float triggerRadius = 6f;
	public float blastRadius = 10f;
	public float mineLifeTime = 30f;

	private List<GameObject> mines = new List<GameObject>();
	private List<float> mineEndTimes = new List<float>();

	public void deployMines()
	{
		Vector3 center = Methods.getPlayer().transform.position;

		for (int i = 0; i < mineCount; i++)
		{
			Vector3 position = center + Quaternion.Euler(0, i * 360f / mineCount, 0) * Vector3.forward * ringRadius;

			GameObject mine = new GameObject("Mine");
			mine.transform.position = position;
			mines.Add(mine);
			mineEndTimes.Add(Time.time + mineLifeTime);
		}
	}

	// Damage of a mine for the upgrade levels 1, 6 and 12 (STATCONSTANTS.LV_POWER_*).
	float getMineDamage()
	{
		int level = PreferenceManager.getMinesLevel();
		if (level >= STATCONSTANTS.LV_POWER_ADVANCED)
		{
			return STATCONSTANTS.MINES_LV3_DAMAGE;
		}
		if (level >= STATCONSTANTS.LV_POWER_INTERMEDIATE)
		{
			return STATCONSTANTS.MINES_LV2_DAMAGE;
		}
		return STATCONSTANTS.MINES_LV1_DAMAGE;
	}

	void Update()
	{
		if (mines.Count == 0)
		{
			return;
		}

		EnemyScript[] enemies = FindObjectsOfType<EnemyScript>();
		// Backwards, so a mine can be taken out of the lists while walking them.
		for (int i = mines.Count - 1; i >= 0; i--)
		{
			Vector3 position = mines[i].transform.position;
			if (isEnemyWithin(enemies, position, triggerRadius))
			{
				EffectsManager.GetInstance().AnimateBlast(mines[i]);
				float damage = getMineDamage();
				foreach (EnemyScript enemy in enemies)
				{
					if (enemy.isAlive() && Vector3.Distance(enemy.transform.position, position) <= blastRadius)
					{
						enemy.GetComponent<HealthController>().getHitWithDamage(damage);
					}
				}
				removeMine(i);
			}
			else if (Time.time >= mineEndTimes[i])
			{
				removeMine(i);
			}
		}
	}

	bool isEnemyWithin(EnemyScript[] enemies, Vector3 position, float radius)
	{
		foreach (EnemyScript enemy in enemies)
		{
			if (enemy.isAlive() && Vector3.Distance(enemy.transform.position, position) <= radius)
			{
				return true;
			}
		}
		return false;
	}

	void removeMine(int index)
	{
		Destroy(mines[index]);
		mines.RemoveAt(index);
		mineEndTimes.RemoveAt(index);
	}
}
