/*
 * Stores the player's cash, gold, KP and XP and one purchase flag per weapon in Unity PlayerPrefs
 * under fixed keys. Each getter falls back to its DEFAULT_ value when the key has never been
 * written.
 */
using UnityEngine;

public class ServerPreference
{
	public const string SERVER_PURCAHSED_WEAPON_ID = "SERVER_PURCAHSED_WEAPON_ID" ;

	public const int DEFAULT_CASH = 200;
	public const string SERVER_CASH_AMOUNT = "SERVER_CASH_AMOUNT";

	public const int DEFAULT_GOLD = 40;
	public const string SERVER_GOLD_AMOUNT = "SERVER_GOLD_AMOUNT" ;

	public const int DEFAULT_KP = 0;
	public const string SERVER_KP_AMOUNT = "SERVER_KP_AMOUNT" ;

	public const int DEFAULT_XP = 0;
	public const string SERVER_XP_AMOUNT = "SERVER_XP_AMOUNT" ;

	public static bool GetIsWeaponPurchased (int weaponId)
	{
		// The key is the prefix with the id appended, so weapon 7 uses
		// "SERVER_PURCAHSED_WEAPON_ID7". An unset key reads as 0, which counts as not purchased.
		return (PlayerPrefs.GetInt (SERVER_PURCAHSED_WEAPON_ID + weaponId, 0) > 0);
	}

	public static void SetIsWeaponPurchased (int weaponId, bool flag)
	{
		if (flag) {
			PlayerPrefs.SetInt (SERVER_PURCAHSED_WEAPON_ID + weaponId, 1 );
		} else {
			PlayerPrefs.SetInt (SERVER_PURCAHSED_WEAPON_ID + weaponId, 0);
		}

	}

	public static int GetCash ()
	{
		return PlayerPrefs.GetInt (SERVER_CASH_AMOUNT, DEFAULT_CASH);
	}

	public static void SetCash (int cash)
	{
		PlayerPrefs.SetInt (SERVER_CASH_AMOUNT, cash);
	}

	public static void AddCash (int cash)
	{
		// This is a read-modify-write on the stored value: on a fresh install GetCash returns 200,
		// so AddCash(50) stores 250. A negative amount subtracts with no floor at zero, and the
		// int sum wraps on overflow. The other Add methods work the same way.
		PlayerPrefs.SetInt (SERVER_CASH_AMOUNT, (GetCash () + cash ));
	}

	public static int GetGold ()
	{
		return PlayerPrefs.GetInt (SERVER_GOLD_AMOUNT, DEFAULT_GOLD);
	}
	
	public static void SetGold (int gold)
	{
		PlayerPrefs.SetInt (SERVER_GOLD_AMOUNT, gold);
	}
	
	public static void AddGold (int gold)
	{
		PlayerPrefs.SetInt (SERVER_GOLD_AMOUNT, (GetGold () + gold ));
	}

	public static int GetKP ()
	{
		return PlayerPrefs.GetInt (SERVER_KP_AMOUNT, DEFAULT_KP);
	}
	
	public static void SetKP (int kp)
	{
		PlayerPrefs.SetInt (SERVER_KP_AMOUNT, kp);
	}
	
	public static void AddKP (int kp)
	{
		PlayerPrefs.SetInt (SERVER_KP_AMOUNT, (GetKP () + kp ));
	}

	public static int GetXP ()
	{
		return PlayerPrefs.GetInt (SERVER_XP_AMOUNT, DEFAULT_XP);
	}
	
	public static void SetXP (int xp)
	{
		PlayerPrefs.SetInt (SERVER_XP_AMOUNT, xp);
	}
	
	public static void AddXP (int xp)
	{
		PlayerPrefs.SetInt (SERVER_XP_AMOUNT, (GetXP () + xp ));
	}
}
