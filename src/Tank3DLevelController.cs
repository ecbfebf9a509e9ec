using UnityEngine;

/// <summary>
/// Battle bookkeeping. Counts the level's enemies at start, makes the level's LevelData for the HUD,
/// counts kills and ends the level as a win once every enemy is eliminated.
/// </summary>
public class Tank3DLevelController : MonoBehaviour
{
	public LevelData.MissionType missionType = LevelData.MissionType.EliminateAll;
	// Enemies allowed to escape on a PointAtoB mission.
	public int escapeCount;

	public float TotalEnemies;
	public int EnemiesEliminated;

	private HudScript hud;
	private bool levelEnded;

	void OnEnable()
	{
		EnemyScript.OnEnemyKilled += OnEnemyKilled;
		PlayerScript.OnGameOver += OnGameOver;
	}

	void OnDisable()
	{
		EnemyScript.OnEnemyKilled -= OnEnemyKilled;
		PlayerScript.OnGameOver -= OnGameOver;
	}

	void Start()
	{
		hud = FindObjectOfType<HudScript>();

		// Every enemy in the scene at start carries an EnemyScript.
		TotalEnemies = FindObjectsOfType<EnemyScript>().Length;
		EnemiesEliminated = 0;
		Constants.LevelKills = 0;
		Constants.currentCash = 0;
		Constants.currentCoin = 0;
		LMC.g_enemiesEscaped = 0;
		// Kept by Constants.reset() for the result screen's suggestion; cleared as a battle starts.
		Constants.PlayerWasHeavilyDamaged = false;
		Constants.EnemiesThatTookMoreThanTwoHits = 0;

		// All enemies are counted as the first kind, worth one kill point each, so the HUD's total
		// (LMC.calculateKp) equals the number of enemies.
		LevelData data = new LevelData();
		data.missionType = missionType;
		data.PABEscapeCount = escapeCount;
		data.enemyCount = new int[] { (int)TotalEnemies };
		LMC.currentLevelData = data;

		hud.UpdateEnemyCountAndBar(Constants.getLevelKP(), LMC.calculateKp(data));
	}

	void OnEnemyKilled()
	{
		EnemiesEliminated += 1;
		if (EnemiesEliminated >= TotalEnemies && !levelEnded)
		{
			levelEnded = true;
			Invoke("levelComplete", LMC.LEVEL_COMPLETION_DELAY);
		}
	}

	void OnGameOver()
	{
		levelEnded = true;
		CancelInvoke("levelComplete");
	}

	void levelComplete()
	{
		hud.lvlComplete();
	}
}
