/*
 * Gathers level and enemy tuning constants together with the shared state of a running level, all
 * in static members, so any script can read or reset them without an instance. The static fields
 * track remaining and escaped enemies, kill points, the current LevelData, units in the scene and
 * a game-over flag. calculateKp turns a level's enemy counts into a kill-point total using the
 * kpArray weights.
 */
using UnityEngine;
using SampleCS;

public class LMC  {

	// indexes to refer to a particular prefab under a level
	public const int E1_CLASSIC_MG 		= 0;
	public const int E2_CLASSIC_ROCKET 	= 1;
	public const int E3_PLANE_MG 		= 2;
	public const int E4_PLANE_ROCKET 	= 3;
	public const int E5_DRONE 			= 4; 
	public const int E6_BOMBER 			= 5;
	public const int E7_COPTER 			= 6;
	public const int E8_CRUISER 		= 7; 


	/// <summary>
	/// Level indexs
	/// </summary>
	public const int SOLDIER = 0;
	public const int ROCKET = 1;
	public const int HUMV = 2;
	public const int COPTER = 3;
	public const int TANK = 4;
	/// <summary>
	/// SQUAD sits at -1, outside the index range used by the other level entries.
	/// </summary>
	public const int SQUAD = -1;
	public const int BOSS = 4;



    public enum EnemyType{
		Infantry,
		Vehicle,
		Air
	};
	public enum SoldierAnim{
		Running,
		Fire,
		Die
	};
    public enum EnemyClass {
        Cop, Gangster
    }


    public const float TIME_INTERVAL_CONSTANT = 0.01f;
	public const float LEVEL_TOTAL_TIME = 60f;
	public const int ENEMY_INTERVAL_MIN = 300;
	public const int ENEMY_INTERVAL_MAX = 550;

	public const float LEVEL_COMPLETION_DELAY  = 0.5f;

	// Enemy base constants
	public const int BASE_ENEMY_UNITS_T1 = 26;
	public const float BASE_HEALTH_ENEMY_T1 = 10f;
	public const int SQUAD_BASE_SIZE_T1 = 5;
	
	public const int BASE_ENEMY_UNITS_T2 = 5;
	public const float BASE_HEALTH_ENEMY_T2 = 100f;
	public const int SQUAD_BASE_SIZE_T2 = 1;
	public const int BASE_LEVEL_ENEMY_T2 = 5;
	
	public const int BASE_ENEMY_UNITS_T3 = 2;
	public const float BASE_HEALTH_ENEMY_T3 = 80f;
	public const int SQUAD_BASE_SIZE_T3 = 2;
	public const int BASE_LEVEL_ENEMY_T3 = 10;
	
	public const int BASE_ENEMY_UNITS_T4 = 1;
	public const float BASE_HEALTH_ENEMY_T4 = 200f;
	public const int SQUAD_BASE_SIZE_T4 = 2;
	public const int BASE_LEVEL_ENEMY_T4 = 15;


	//Enemy pattern movements
	public const int ENEMY_UNIT_ROTATION = 5;
	public const int ENEMY_COMPLETE_CYCLE = 100;
	public const int ENEMY_SQUAD_CYCLE = 20;
	public const float RANDOM_SPACE = 1000f;

    /// <summary>
    /// Holds one kill-point weight per enemyCount slot used by calculateKp; with five weights,
    /// enemyCount may hold at most five entries.
    /// </summary>
    public static readonly int[] kpArray = new int[]{1,2,4,10,20};

    //Boss constants
    public const float BASE_HEALTH_ENEMY_BOSS = 400f;

    public const int MAX_ENEMY_IN_SCENE = 12;



    public static bool isPoliceMode = true;
    public static bool isTestMode = false;

    /// <summary>
    /// As static fields these keep their values between scene loads until code assigns them again.
    /// </summary>
    public static int g_enemyUnitsRemaining;
	public static int g_enemiesEscaped;
    public static int g_killPoint;
    public static LevelData currentLevelData;
    public static int totalEnemyUnitsInScene;

    public static bool gameplayOver;

    /// <summary>
    /// Computes a weighted sum of a level's enemy counts: for enemyCount {3, 1, 0, 2}, the loop
    /// adds 3*1 + 1*2 + 0*4 + 2*10 = 25. An empty array gives 0, and a sixth count would index past
    /// kpArray and throw.
    /// </summary>
    public static int calculateKp(LevelData lvlData)
    {
        int kp = 0;
        for (int i = 0 ; i < lvlData.enemyCount.Length; i++)
        {
            kp += (lvlData.enemyCount[i] * kpArray[i]);
        }
        return kp;
    }
}
