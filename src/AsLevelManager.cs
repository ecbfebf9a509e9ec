/// <summary>
/// Works out a level's enemy units from the LMC tiers: the first tier is in every level, and each
/// further tier joins from its base level on.
/// </summary>
public class AsLevelManager
{
	int level;

	public AsLevelManager(int level)
	{
		this.level = level;
	}

	public int getTotalEnemies()
	{
		int total = LMC.BASE_ENEMY_UNITS_T1;
		if (level >= LMC.BASE_LEVEL_ENEMY_T2)
			total += LMC.BASE_ENEMY_UNITS_T2;
		if (level >= LMC.BASE_LEVEL_ENEMY_T3)
			total += LMC.BASE_ENEMY_UNITS_T3;
		if (level >= LMC.BASE_LEVEL_ENEMY_T4)
			total += LMC.BASE_ENEMY_UNITS_T4;
		return total;
	}
}
