using UnityEngine;
using System.Text;

/// <summary>
/// Game-wide state shared between the scenes: the tags, the current battle's counters, the flags
/// that carry a result from the battle to the menu, and the wallet, which is kept by
/// ServerPreference (coins are gold).
/// </summary>
public static class Constants
{
	public enum Android_Scene
	{
		LOADING, GAMEPLAY, STORE, MENU, LEVELFAILCOMPLETE
	}

	public enum Bullet_Pattern
	{
		STRAIGHT, FOLLOW
	}

	// Tags of the battle's objects; the literals in the hit tests use the same values.
	public const string TANK3D_TAG_PLAYER = "PlayerTank";
	public const string TANK3D_TAG_ENEMY = "EnemyTank";
	public const string TANK3D_TAG_SAM = "Submarine";
	public const string TANK3D_TAG_AIRATTACK = "AirAttack";

	// Air strike levels from which the stronger strikes are used.
	public const int LV_AIRSTRIKE_2 = STATCONSTANTS.LV_POWER_INTERMEDIATE;
	public const int LV_AIRSTRIKE_3 = STATCONSTANTS.LV_POWER_ADVANCED;

	public static Android_Scene Current_Scene = Android_Scene.LOADING;

	public static bool isAmazonBuild = false;

	#region Battle state, cleared by reset()

	public static bool isGameOver = false;
	public static bool isDeadByBite = false;
	public static bool BeginPressed = false;

	public static int currentCash = 0;
	public static int currentCoin = 0;
	// Kills so far in this level; EnemyScript counts them.
	public static int LevelKills = 0;
	public static int Total_Dragons = 0;
	public static int KIll_count_dragons = 0;
	public static int WingShots = 0;
	public static int HeadShots = 0;
	public static int Bullet_Fired = 0;
	public static int Level_XP = 0;
	public static int AIRSTRIKE_DAMAGE = 0;

	// Tutorial signals of the battle, read and cleared by TutorialScript.
	public static bool ZoomPressed = false;
	public static bool ZoomControllerPressed = false;
	public static bool PlayerHasFired = false;
	public static bool FlyingDragonAttackStart = false;
	public static bool FireDragonAttackStart = false;

	#endregion

	// Read by the result screen after reset() to pick an upgrade suggestion, so reset() keeps them;
	// the battle clears them when it starts.
	public static bool PlayerWasHeavilyDamaged = false;
	public static int EnemiesThatTookMoreThanTwoHits = 0;

	public static bool IsBossLevel = false;
	public static bool StoreFromMenu = false;
	public static bool shouldShowPromoWeapon = false;
	public static bool hasPlayedWithPromo = false;
	public static bool retryWithPromoTank = false;
	public static bool isBackButtonDisabled = false;
	public static bool IsBackAllowed = true;
	public static bool isComingFromTutorial = false;
	public static bool isComingFromGameplay = false;
	public static bool CashSelected = false;
	public static bool ShouldShowLevelUp = false;
	public static bool shouldShowUpgradeSuggestion = false;
	public static bool FromNextOrMenu = false;
	public static bool FromNext = false;

	// Negative numbers are contracts.
	public static int Selected_Level = 1;
	// 0 damage, 1 stability, 2 clip size (speed), 3 zoom (reload).
	public static int UpgradeSuggestionType = 0;

	public static float DailyTimer = 0;
	public static float WeeklyTimer = 0;
	public static float MonthlyTimer = 0;

	public static string IAPEventFlowString = "";
	// Shown on the result screen.
	public static string Level_Message = "";

	// The ship on promotion; null when there is none.
	public static DiscountedWeaponBO discountedWeaponInfo = null;
	// The server's last record of the player; empty until the first reply.
	public static GangBO CachedServerData_GangBO = new GangBO();

	// The attack of the equipped ship (0-based index into the stat tables).
	public static int currentSelectedGunAttack
	{
		get { return PreferenceManager.getSelectedGun() - 1; }
	}

	/// <summary>
	/// Clears the counters of one battle. FromNext and FromNextOrMenu are left alone, since the
	/// result screen sets them just before calling this.
	/// </summary>
	public static void reset()
	{
		isGameOver = false;
		isDeadByBite = false;
		BeginPressed = false;

		currentCash = 0;
		currentCoin = 0;
		LevelKills = 0;
		Total_Dragons = 0;
		KIll_count_dragons = 0;
		WingShots = 0;
		HeadShots = 0;
		Bullet_Fired = 0;
		Level_XP = 0;
		AIRSTRIKE_DAMAGE = 0;

		ZoomPressed = false;
		ZoomControllerPressed = false;
		PlayerHasFired = false;
		FlyingDragonAttackStart = false;
		FireDragonAttackStart = false;
	}

	#region Wallet

	public static int getPlayerCoins()
	{
		return ServerPreference.GetGold();
	}

	public static void setPlayerCoins(int coins)
	{
		ServerPreference.SetGold(coins);
	}

	public static void incrementPlayerCoins(int coins)
	{
		ServerPreference.AddGold(coins);
	}

	public static void decrementPlayerCoins(int coins)
	{
		ServerPreference.AddGold(-coins);
	}

	public static int getPlayerCash()
	{
		return ServerPreference.GetCash();
	}

	public static void setPlayerCash(int cash)
	{
		ServerPreference.SetCash(cash);
	}

	public static void decrementPlayerCash(int cash)
	{
		ServerPreference.AddCash(-cash);
	}

	#endregion

	/// <summary>
	/// id is the 1-based ship id. The first ship is always owned.
	/// </summary>
	public static bool getIsGunUnLocked(int id)
	{
		return id == 1 || ServerPreference.GetIsWeaponPurchased(id);
	}

	public static void setIsGunUnLocked(int id, bool unlocked)
	{
		ServerPreference.SetIsWeaponPurchased(id, unlocked);
	}

	/// <summary>
	/// Kills so far in the current level.
	/// </summary>
	public static int getLevelKP()
	{
		return LevelKills;
	}

	public static HudScript getHud()
	{
		return (HudScript)Object.FindObjectOfType(typeof(HudScript));
	}

	/// <summary>
	/// Word-wraps text to lines of at most widthChars characters, breaking at spaces; a word longer
	/// than a line stays whole on its own line. Line breaks already in the text are kept.
	/// </summary>
	public static string ResolveTextSize(string text, int widthChars)
	{
		StringBuilder result = new StringBuilder();
		string[] paragraphs = text.Split('\n');
		for (int p = 0; p < paragraphs.Length; p++)
		{
			if (p > 0)
				result.Append('\n');

			int lineLength = 0;
			foreach (string word in paragraphs[p].Split(' '))
			{
				if (word.Length == 0)
					continue;
				if (lineLength > 0 && lineLength + 1 + word.Length > widthChars)
				{
					result.Append('\n');
					lineLength = 0;
				}
				else if (lineLength > 0)
				{
					result.Append(' ');
					lineLength++;
				}
				result.Append(word);
				lineLength += word.Length;
			}
		}
		return result.ToString();
	}

	/// <summary>
	/// Counts the text from one number to the other in half a second, on a coroutine of host.
	/// </summary>
	public static void AnimateText(MonoBehaviour host, TextMesh text, int from, int to)
	{
		Methods.AnimateText(host, text, from, to, 0.5f);
	}
}
