/*
 * Holds static per-gun stat and price tables together with power, health, mine and bonus
 * constants. Most gun tables have twenty-five entries and are read by the same gun index, so an
 * entry added to one needs a matching entry in all of them. The four-entry rate, level and
 * reload-range tables match TOTAL_GUNS. TANK_UPGRADES names the upgradable parts; barrel, armor
 * and engine have Min/Max tables here.
 */
using UnityEngine;
using SampleCS;


public class STATCONSTANTS
{

    /// <summary>
    /// Indexed by gunMoveCounter (0..24), like the 25-entry stat tables below; the price, price
    /// type and name arrays must keep the same length.
    /// </summary>
    public static int[] gunCashGoldPrice = { 0, 270, 983, 1165, 50, 100, 300, 600,
                                             0, 270, 983, 1165, 50, 100, 300, 600,
                                             0, 270, 983, 1165, 50, 100, 300, 600, 0 };

    /// <summary>
    /// Every entry is 1, so all twenty-five guns share one price type.
    /// </summary>
    public static int[] gunPurchasePriceType = { 1, 1, 1, 1,1,1,1,1, 1,1,1,1,1,1,1,1, 1,1,1,1,1,1,1,1, 1 };

    public static string[] gunNames = { "", "", "", "","","","","", "","","","","","","","", "","","","","","","","", "" };
    
    public const int POWER_REFILL_PRICE = 1;
    public const int HEALTH_REFILL_PRICE = 1;

    public const float MAX_POWER = 100f;
    public const float MAX_HEALTH = 100f;


    /// <summary>
    /// These thresholds sit at roughly thirds of MAX_POWER: 33, 66 and 99.
    /// </summary>
    public const int PRIMARY_POWER = 33;
    public const int INTERMEDIATE_POWER = 66;
    public const int ADVANCED_POWER = 99;

    public const int LV_POWER_PRIMARY = 1;
    public const int LV_POWER_INTERMEDIATE = 6;
    public const int LV_POWER_ADVANCED = 12;

	/// <summary>
	/// Mine damage rises by 6 per level: 12, 18, 24.
	/// </summary>
	public const int MINES_LV1_DAMAGE = 12;
	public const int MINES_LV2_DAMAGE = 18;
	public const int MINES_LV3_DAMAGE = 24;

    /// <summary>
    /// Each BONUS_ pair gives a lower and an upper bound, and in every pair here the minimum is
    /// below the maximum.
    /// </summary>
    public const int BONUS_COPTER_MIN = 17;
    public const int BONUS_COPTER_MAX = 20;
    public const int BONUS_SOLDIER_MIN = 5;
    public const int BONUS_SOLDIER_MAX = 7;
    public const int BONUS_TANK_MIN = 10;
    public const int BONUS_TANK_MAX = 16;
    public const int BONUS_COMANDER_MIN = 8;
    public const int BONUS_COMANDER_MAX = 12;
    public const int BONUS_LEVEL_COMPLETION = 2;
    public const int BONUS_GOOD_HEALTH = 2;
    public const int BONUS_BOSS_LEVEL = 4;

    public const int MIN_LIMIT = 500;
    public const int MAX_LIMIT = 700;
    public const float DIVIDER = 1000f;


    /// <summary>
    /// GunRateUpgrade grows by 0.75 per step, from 1 to 3.25, across the four entries.
    /// </summary>
    public static readonly float[] GunRateUpgrade = { 1, 1.75f, 2.5f, 3.25f };

    /// <summary>
    /// Each gun slot has a base price and a per-step price, in the same pattern as the health and
    /// power costs in SC.
    /// </summary>
    public static readonly float[] GunRateBasePrice = { 600f, 800, 1200, 1400 };
    public static readonly float[] GunRatePriceStep = { 310f, 420, 535, 680 };



    public static readonly int[] GunLevelStep = { 1, 2, 3, 4 };

    /// <summary>
    /// All four guns share a reload range of 1 to 5.
    /// </summary>
    public static readonly float[] GunMinReloadTime = { 1f, 1f, 1f, 1f };
    public static readonly float[] GunMaxReloadTime = { 5.0f, 5, 5.0f, 5.0f };



    /// <summary>
    /// Pairs by index with GunMinEngine; both hold twenty-five entries.
    /// </summary>
    public static readonly float[] GunMaxEngine = {15, 20, 33, 45,
                                                       54, 65, 72, 80,
                                                       6, 16, 120, 14,
                                                       12,14,16,26,
                                                       18,20,22,40,
                                                       6,16,120,14,14  };

    public const int TOTAL_GUNS = 4;
    public const int BASE_GRENADE_GUN_RATE = 10;
    public const int BASE_RELOAD_MULTIPLIER = 100;

    /// <summary>
    /// Pairs by index with GunMaxBarrel; each holds twenty-five entries.
    /// </summary>
    public static readonly float[] GunMinBarrel = {2.45f, 1.75f, 1.225f, 0.56f, 0.45f, 0.38f, 0.24f, 0.12f, 1.2f, 1.2f, 1.5f, 1.2f, 4f
                                                    ,6f,14f,14f,1.1f,1.1f,1.5f,1.4f,1.2f,1.2f,1.5f,1.2f,1.2f };

    public static readonly float[] GunMaxBarrel = {3.5f, 2.8f, 2.1f, 1.575f, 1.42f, 1.36f, 1.23f, 1.11f, 4, 4.2f, 4.2f, 4.5f, 24
                                                    ,26f,30f,32f,1.8f,2f,2.8f,3.5f,
                                                    4f,4.2f,4.2f,4.5f,4.5f};

    /// <summary>
    /// Pairs by index with GunMaxArmor; each holds twenty-five entries.
    /// </summary>
    public static readonly int[] GunMinArmor = {65, 143, 208, 286, 352, 425, 500,570, 3, 3, 5, 1, 10
                                                    ,20,70,75,3,3,15,22,   3, 3, 5, 1, 1 };

    public static readonly int[] GunMaxArmor = {165, 234, 442, 533, 672, 800, 920, 1060, 17, 19, 25, 18, 87
                                                    ,90,90,92,12,18,30,50,   17, 19, 25, 18, 18 };

    public static readonly float[] GunMinEngine = {6, 13, 20, 28, 35, 42, 49, 56, 50, 50, 50, 50, 5,8,5,8, 30,15,30,15, 50,50,50,50, 30 };
    
    public static readonly int[] GunMinDamage = {45, 117, 195, 442, 517,640, 770, 900, 15 ,22,35,51,150,150,275,300,20,30,30,56,  76, 110, 161, 242, 60 };

    /// <summary>
    /// Gives reload seconds per gun, with twenty-five entries like the other per-gun tables.
    /// </summary>
    public static readonly float[] GunReloadTime = {1, 0.5f, 1, 0.5f, 3, 3, 2, 3, 2,2,2,2, 1,0.5f,1,0.5f,2
        ,3,2,2,
         2,2,2,2,60  };

    public static readonly int[] GunMaxDamage = {161, 248, 622, 1288, 1500, 1800, 2200, 2645, 360, 570,38,620,124,151,399,711,37,62,74,105,
        360, 570,38,620,620 };

    /// <summary>
    /// Ten zeroed wait times, the same length as gunUpgradeWaitGems; the gem cost stays 0 for the
    /// first five steps, then climbs 1, 2, 3, 4, 8.
    /// </summary>
    public static readonly int[] gunUpgradeWaitTime =new int[10];
    public static readonly int[] gunUpgradeWaitGems =new int[]{ 0, 0, 0, 0, 0, 1, 2, 3, 4, 8 };

    

    public enum TANK_UPGRADES
    {
        TURRET, BARREL, ARMOR, ENGINE
    };
}
