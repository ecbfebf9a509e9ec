using UnityEngine;
using System;

/// <summary>
/// The player's saved settings and progress, kept in PlayerPrefs. Values that another class already
/// stores are handed on to it: XP and kill points to ServerPreference, the play count to
/// Tank3DMenuTutorialManager. Ship indexes are 0-based, except the selected ship, which is 1-based.
/// </summary>
public static class PreferenceManager
{
	const string GAME_TUTORIAL_SHOWN = "GAME_TUTORIAL_SHOWN";
	const string STORE_TUTORIAL_SHOWN = "STORE_TUTORIAL_SHOWN";
	const string LEVEL3_TUTORIAL_SHOWN = "LEVEL3_TUTORIAL_SHOWN";
	const string LEVEL5_TUTORIAL_SHOWN = "LEVEL5_TUTORIAL_SHOWN";
	const string PROMO_SHOWN = "PROMO_SHOWN";
	const string PROMO_SHOWN_TWICE = "PROMO_SHOWN_TWICE";
	const string PROMO_TIMER = "PROMO_TIMER";
	const string SELECTED_GUN = "SELECTED_GUN";
	const string AIRGUN_DAMAGE = "AIRGUN_DAMAGE_";
	const string AIRGUN_STABILITY = "AIRGUN_STABILITY_";
	const string AIRGUN_ZOOM = "AIRGUN_ZOOM_";
	const string AIRGUN_CAPACITY = "AIRGUN_CAPACITY_";
	const string AIRGUN_DAMAGE_LEVEL = "AIRGUN_DAMAGE_LEVEL_";
	const string AIRGUN_STABILITY_LEVEL = "AIRGUN_STABILITY_LEVEL_";
	const string AIRGUN_ZOOM_LEVEL = "AIRGUN_ZOOM_LEVEL_";
	const string AIRGUN_CAPACITY_LEVEL = "AIRGUN_CAPACITY_LEVEL_";
	const string GUN_UPGRADING = "GUN_UPGRADING_";
	const string AIRSTRIKE_LEVEL = "AIRSTRIKE_LEVEL";
	const string INVISIBILITY_LEVEL = "INVISIBILITY_LEVEL";
	const string MINES_LEVEL = "MINES_LEVEL";
	const string PLAYER_POWER = "PLAYER_POWER";
	const string PLAYER_HEALTH = "PLAYER_HEALTH";
	const string LEVEL_NUMBER = "LEVEL_NUMBER";
	const string LEVEL_PLAYED = "LEVEL_PLAYED_";
	const string HUNTS_NUMBER = "HUNTS_NUMBER";
	const string ENERGY_VALUE = "ENERGY_VALUE";
	const string GAME_CLOSE_TIME = "GAME_CLOSE_TIME";
	const string GENERIC_TIMER = "GENERIC_TIMER_";
	const string NOTIFICATION_STATUS = "NOTIFICATION_STATUS";
	const string SOUND_STATUS = "SOUND_STATUS";
	const string TIMES_TILL_SUGGESTION = "TIMES_TILL_SUGGESTION";
	const string ADS_REMOVED = "ADS_REMOVED";
	const string HAS_RATED_US = "HAS_RATED_US";
	const string HAS_LOG_IN = "HAS_LOG_IN";

	// Level n of the player takes n * XP_PER_LEVEL points: level 1 is 0..999 XP, level 2
	// 1000..2999, level 3 3000..5999.
	const int XP_PER_LEVEL = 1000;

	#region Tutorials

	// The HUD's tutorial dialogs (TutorialScript) set this when they end; until then the HUD
	// reports its shield and refill presses to them.
	public static bool getGameTutorialShowin()
	{
		return getBool(GAME_TUTORIAL_SHOWN, false);
	}

	public static void setGameTutorialShown()
	{
		setBool(GAME_TUTORIAL_SHOWN, true);
	}

	public static bool getStoreTutorialShown()
	{
		return getBool(STORE_TUTORIAL_SHOWN, false);
	}

	public static void setStoreTutorialShowin()
	{
		setBool(STORE_TUTORIAL_SHOWN, true);
	}

	public static void setLevel3TutorialShown()
	{
		setBool(LEVEL3_TUTORIAL_SHOWN, true);
	}

	public static void setLevel5TutorialShown()
	{
		setBool(LEVEL5_TUTORIAL_SHOWN, true);
	}

	// Games played, kept in Tank3DMenuTutorialManager's tutorial level track.
	public static int NumberOfTimesGameIsPlayed
	{
		get { return Tank3DMenuTutorialManager.GetTutorialLevelTrack(); }
		set { Tank3DMenuTutorialManager.SetTutorialLevelTrack(value); }
	}

	#endregion

	#region Promo

	public static bool getIsPromoShown()
	{
		return getBool(PROMO_SHOWN, false);
	}

	public static void resetIsPromoShown()
	{
		setBool(PROMO_SHOWN, false);
	}

	public static bool getIsPromoShownTwice()
	{
		return getBool(PROMO_SHOWN_TWICE, false);
	}

	public static void setIsPromoShownTwice()
	{
		setBool(PROMO_SHOWN_TWICE, true);
	}

	// The end of the promotion; DateTime.MinValue when none is stored.
	public static DateTime getPromoTimer()
	{
		return getDate(PROMO_TIMER);
	}

	#endregion

	#region Ships and their stats

	public static int getSelectedGun()
	{
		return PlayerPrefs.GetInt(SELECTED_GUN, 1);
	}

	public static void setSelectedGun(int gunId)
	{
		PlayerPrefs.SetInt(SELECTED_GUN, gunId);
	}

	// Stat values start at the table minimum and grow by the step given to upgradeAirGun...

	public static float getAirGunDamage(int index)
	{
		return PlayerPrefs.GetFloat(AIRGUN_DAMAGE + index, STATCONSTANTS.GunMinDamage[index]);
	}

	public static void upgradeAirGunDamage(int index, float step)
	{
		PlayerPrefs.SetFloat(AIRGUN_DAMAGE + index, getAirGunDamage(index) + step);
	}

	public static float getAirGunStability(int index)
	{
		return PlayerPrefs.GetFloat(AIRGUN_STABILITY + index, STATCONSTANTS.GunMinArmor[index]);
	}

	public static void upgradeAirGunStability(int index, float step)
	{
		PlayerPrefs.SetFloat(AIRGUN_STABILITY + index, getAirGunStability(index) + step);
	}

	public static float getAirGunZoom(int index)
	{
		return PlayerPrefs.GetFloat(AIRGUN_ZOOM + index, STATCONSTANTS.GunMinBarrel[index]);
	}

	public static void upgradeAirGunZoom(int index, float step)
	{
		PlayerPrefs.SetFloat(AIRGUN_ZOOM + index, getAirGunZoom(index) + step);
	}

	public static float getAirGunCapacity(int index)
	{
		return PlayerPrefs.GetFloat(AIRGUN_CAPACITY + index, STATCONSTANTS.GunMinEngine[index]);
	}

	public static void upgradeAirGunCapacity(int index, float step)
	{
		PlayerPrefs.SetFloat(AIRGUN_CAPACITY + index, getAirGunCapacity(index) + step);
	}

	// The attack of a ship is its damage.
	public static float getAirGunAttack(int index)
	{
		return getAirGunDamage(index);
	}

	// Upgrade levels run from 0 to 10 (10 = fully upgraded).

	public static int getAirGunDamageLevel(int index)
	{
		return PlayerPrefs.GetInt(AIRGUN_DAMAGE_LEVEL + index, 0);
	}

	public static void upgradeAirGunDamageLevel(int index, int delta)
	{
		PlayerPrefs.SetInt(AIRGUN_DAMAGE_LEVEL + index, getAirGunDamageLevel(index) + delta);
	}

	public static int getAirGunStabilityLevel(int index)
	{
		return PlayerPrefs.GetInt(AIRGUN_STABILITY_LEVEL + index, 0);
	}

	public static void upgradeAirGunStabilityLevel(int index, int delta)
	{
		PlayerPrefs.SetInt(AIRGUN_STABILITY_LEVEL + index, getAirGunStabilityLevel(index) + delta);
	}

	public static int getAirGunZoomLevel(int index)
	{
		return PlayerPrefs.GetInt(AIRGUN_ZOOM_LEVEL + index, 0);
	}

	public static void upgradeAirGunZoomLevel(int index, int delta)
	{
		PlayerPrefs.SetInt(AIRGUN_ZOOM_LEVEL + index, getAirGunZoomLevel(index) + delta);
	}

	public static int getAirGunCapacityLevel(int index)
	{
		return PlayerPrefs.GetInt(AIRGUN_CAPACITY_LEVEL + index, 0);
	}

	public static void upgradeAirGunCapacityLevel(int index, int delta)
	{
		PlayerPrefs.SetInt(AIRGUN_CAPACITY_LEVEL + index, getAirGunCapacityLevel(index) + delta);
	}

	// Marks a ship's timed upgrade as running (nonzero) or finished (0).
	public static void setGunUpgrading(int index, int value)
	{
		PlayerPrefs.SetInt(GUN_UPGRADING + index, value);
	}

	#endregion

	#region Powers, health and power

	public static int getAirStrikeLevel()
	{
		return PlayerPrefs.GetInt(AIRSTRIKE_LEVEL, STATCONSTANTS.LV_POWER_PRIMARY);
	}

	public static int getInvisiabilityLevel()
	{
		return PlayerPrefs.GetInt(INVISIBILITY_LEVEL, STATCONSTANTS.LV_POWER_PRIMARY);
	}

	public static int getMinesLevel()
	{
		return PlayerPrefs.GetInt(MINES_LEVEL, STATCONSTANTS.LV_POWER_PRIMARY);
	}

	public static float getPlayePower()
	{
		return PlayerPrefs.GetFloat(PLAYER_POWER, SC.INITIAL_POWER);
	}

	public static int getPlayeHealth()
	{
		return PlayerPrefs.GetInt(PLAYER_HEALTH, SC.INITIAL_HEALTH);
	}

	#endregion

	#region Levels, hunts and scores

	// The highest level played so far (HasPlayedLevel raises it); 1 before any.
	public static int getLevelNumber()
	{
		return PlayerPrefs.GetInt(LEVEL_NUMBER, 1);
	}

	// Contracts are stored as negative level numbers; this is the contract's own number.
	public static int getRandomLevelNumber()
	{
		return Mathf.Abs(Constants.Selected_Level);
	}

	public static bool HasPlayedLevelAlready(int level)
	{
		return getBool(LEVEL_PLAYED + level, false);
	}

	public static void HasPlayedLevel(int level)
	{
		setBool(LEVEL_PLAYED + level, true);
		if (level > getLevelNumber())
			PlayerPrefs.SetInt(LEVEL_NUMBER, level);
	}

	public static int getHuntsNumber()
	{
		return PlayerPrefs.GetInt(HUNTS_NUMBER, 0);
	}

	public static void setHuntsNumber(int hunts)
	{
		PlayerPrefs.SetInt(HUNTS_NUMBER, hunts);
	}

	public static int getXP()
	{
		return ServerPreference.GetXP();
	}

	public static int getKillShots()
	{
		return ServerPreference.GetKP();
	}

	public static int getXP_LEVEL()
	{
		int current = 0;
		int max = 0;
		return getXP_LEVEL(ref current, ref max);
	}

	/// <summary>
	/// Returns the player's level from the XP; current gets the points earned inside that level and
	/// max the points the level takes. For example 1500 XP is level 2 with current 500, max 2000.
	/// </summary>
	public static int getXP_LEVEL(ref int current, ref int max)
	{
		int xp = getXP();
		int level = 1;
		int span = XP_PER_LEVEL;
		while (xp >= span)
		{
			xp -= span;
			level++;
			span = level * XP_PER_LEVEL;
		}
		current = xp;
		max = span;
		return level;
	}

	#endregion

	#region Energy and timers

	// Share of the energy bar, 0..1; full when nothing is stored.
	public static float getEnergyValue()
	{
		return PlayerPrefs.GetFloat(ENERGY_VALUE, 1f);
	}

	public static void setEnergyValue(float value)
	{
		PlayerPrefs.SetFloat(ENERGY_VALUE, value);
	}

	// When the game was last closed or paused; DateTime.MinValue when never.
	public static DateTime getGameCloseTime()
	{
		return getDate(GAME_CLOSE_TIME);
	}

	public static void setGameCloseTime()
	{
		PlayerPrefs.SetString(GAME_CLOSE_TIME, DateTime.Now.Ticks.ToString());
	}

	public static float getGenericTimerValue(string id)
	{
		return PlayerPrefs.GetFloat(GENERIC_TIMER + id, 0f);
	}

	public static void setGenericTimerValue(string id, float value)
	{
		PlayerPrefs.SetFloat(GENERIC_TIMER + id, value);
	}

	#endregion

	#region Settings

	public static bool getNotificationStatus()
	{
		return getBool(NOTIFICATION_STATUS, true);
	}

	public static bool getSoundStatus()
	{
		return getBool(SOUND_STATUS, true);
	}

	// Battles left before the next upgrade suggestion may be shown.
	public static int NumberOfTimesTillSuggestion
	{
		get { return PlayerPrefs.GetInt(TIMES_TILL_SUGGESTION, 0); }
		set { PlayerPrefs.SetInt(TIMES_TILL_SUGGESTION, value); }
	}

	public static bool AdsRemoved
	{
		get { return getBool(ADS_REMOVED, false); }
		set { setBool(ADS_REMOVED, value); }
	}

	public static bool HasRatedUs
	{
		get { return getBool(HAS_RATED_US, false); }
		set { setBool(HAS_RATED_US, value); }
	}

	public static bool HasLogIn
	{
		get { return getBool(HAS_LOG_IN, false); }
		set { setBool(HAS_LOG_IN, value); }
	}

	#endregion

	static bool getBool(string key, bool defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
	}

	static void setBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	// Dates are stored as their ticks.
	static DateTime getDate(string key)
	{
		string ticks = PlayerPrefs.GetString(key, "");
		if (ticks == "")
			return DateTime.MinValue;
		return new DateTime(long.Parse(ticks));
	}
}
