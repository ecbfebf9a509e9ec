using System;
using UnityEngine;

/// <summary>
/// Queues the cash and gold spent on ship upgrades until the server has been told. The store
/// applies an upgrade and takes its price at once; the queue is backed up in PlayerPrefs so a
/// pending upgrade survives a restart.
/// </summary>
public static class ItemUpgradeManager
{
	const string PENDING_CASH = "ITEM_UPGRADE_PENDING_CASH";
	const string PENDING_GOLD = "ITEM_UPGRADE_PENDING_GOLD";

	static int pendingCash;
	static int pendingGold;

	/// <summary>
	/// Restores the queue from its backup.
	/// </summary>
	public static void LoadBackup ()
	{
		pendingCash = PlayerPrefs.GetInt (PENDING_CASH, 0);
		pendingGold = PlayerPrefs.GetInt (PENDING_GOLD, 0);
	}

	static void SaveBackup ()
	{
		PlayerPrefs.SetInt (PENDING_CASH, pendingCash);
		PlayerPrefs.SetInt (PENDING_GOLD, pendingGold);
	}

	public static void itemUpgraded (int cash, int gold)
	{
		pendingCash += cash;
		pendingGold += gold;
		SaveBackup ();
	}

	public static bool getIsUpgradePending ()
	{
		LoadBackup ();
		return pendingCash > 0 || pendingGold > 0;
	}

	/// <summary>
	/// Sends the queued spending. On Success what was sent leaves the queue (upgrades queued while
	/// waiting stay); on any other answer the queue is kept for the caller to retry or Reset.
	/// </summary>
	public static void UpgradeItems (MonoBehaviour owner, Action<ServerConstants.ResponceStatusCodes, string> onDone)
	{
		int sentCash = pendingCash;
		int sentGold = pendingGold;
		var request = new {
			imei = ServerConstants.IMEI_VALUE, sessionId = ServerConstants.SessionID,
			cash = ServerPreference.GetCash (), gold = ServerPreference.GetGold (),
			cashSpent = sentCash, goldSpent = sentGold
		};
		ServerCallHandler.Post (owner, ServerConstants.PageName_ItemUpgrades, request, (code, msg, reply) => {
			if (code == ServerConstants.ResponceStatusCodes.Success) {
				pendingCash -= sentCash;
				pendingGold -= sentGold;
				SaveBackup ();
			}
			onDone (code, msg);
		});
	}

	public static void Reset ()
	{
		pendingCash = 0;
		pendingGold = 0;
		SaveBackup ();
	}
}
