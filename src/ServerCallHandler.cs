using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Talks to the game server. Each call posts its request (ServerConstants' JSON, encrypted) to
/// BaseURL + page in a coroutine of the calling MonoBehaviour, so the callback always comes on a
/// later frame. Every request carries the player's id and the wallet kept in ServerPreference, so
/// the server can judge it.
/// </summary>
public static class ServerCallHandler
{
	// The server's address; the example and the tests point it at the server stand-in.
	public static string BaseURL = "http://127.0.0.1:8080/";

	// The fields a reply may carry ("ResponseStatus", "Ganginfo", "LeaderBoard", "LeaderBoardNews");
	// those the page does not send stay null.
	public class Reply
	{
		public ServerConstants.ResponceStatusCodes ResponseStatus;
		public GangBO Ganginfo;
		public LeaderBoard LeaderBoard;
		public List<LeaderBoardNewsBo> LeaderBoardNews;
	}

	/// <summary>
	/// Asks to buy a ship (1-based id) at its store price. On Success the caller unlocks the ship and
	/// takes the price from the wallet; the server only judges whether the wallet can pay.
	/// </summary>
	public static void BuyWeapon (MonoBehaviour owner, int weaponId, Action<ServerConstants.ResponceStatusCodes, string, int> onDone)
	{
		var request = new {
			imei = ServerConstants.IMEI_VALUE, sessionId = ServerConstants.SessionID,
			cash = ServerPreference.GetCash (), gold = ServerPreference.GetGold (),
			weaponId = weaponId,
			price = STATCONSTANTS.gunCashGoldPrice [weaponId - 1],
			isGold = STATCONSTANTS.gunPurchasePriceType [weaponId - 1] == 2
		};
		Post (owner, ServerConstants.PageName_Store, request, (code, msg, reply) => onDone (code, msg, weaponId));
	}

	/// <summary>
	/// Tells the server a mission starts; with status SyncMissionStartStatus_DeductEnergy it refuses
	/// (NotEnoughEnergy) when the energy sent cannot pay for a mission. The caller spends the energy.
	/// </summary>
	public static void SyncMissionStart (MonoBehaviour owner, float energy, float health, float stamina, int status, int level, Action<ServerConstants.ResponceStatusCodes, string> onDone)
	{
		var request = new {
			imei = ServerConstants.IMEI_VALUE, sessionId = ServerConstants.SessionID,
			energy = energy, health = health, stamina = stamina, status = status, level = level
		};
		Post (owner, ServerConstants.PageName_Sync, request, (code, msg, reply) => onDone (code, msg));
	}

	/// <summary>
	/// Reports a finished mission with what it earned. The server adds the earnings to the wallet
	/// and answers with the new totals (Ganginfo), which replace the local wallet.
	/// </summary>
	public static void SyncMissionComplete (MonoBehaviour owner, float energy, float health, float stamina, int killPoints, int xp, int gold, int cash, int status, int level, Action<ServerConstants.ResponceStatusCodes, string> onDone)
	{
		var request = new {
			imei = ServerConstants.IMEI_VALUE, sessionId = ServerConstants.SessionID,
			cash = ServerPreference.GetCash (), gold = ServerPreference.GetGold (),
			killPoints = ServerPreference.GetKP (), experiencePoints = ServerPreference.GetXP (),
			energy = energy, health = health, stamina = stamina, status = status, level = level,
			killPointsEarned = killPoints, xpEarned = xp, goldEarned = gold, cashEarned = cash
		};
		// The reply's wallet carries the earned XP: a higher level gets the level-up popup.
		int playerLevel = PreferenceManager.getXP_LEVEL ();
		Post (owner, ServerConstants.PageName_MissionComplete, request, (code, msg, reply) => {
			if (PreferenceManager.getXP_LEVEL () > playerLevel)
				Constants.ShouldShowLevelUp = true;
			onDone (code, msg);
		});
	}

	/// <summary>
	/// Loads the daily (1), weekly (2) or monthly (3) leaderboard. On failure the board and the news
	/// list are null. A news item is a leaderboard reward the server paid into the wallet
	/// (Ganginfo).
	/// </summary>
	public static void LoadLeaderboard (MonoBehaviour owner, int type, Action<ServerConstants.ResponceStatusCodes, string, LeaderBoard, List<LeaderBoardNewsBo>> onDone)
	{
		var request = new {
			imei = ServerConstants.IMEI_VALUE, sessionId = ServerConstants.SessionID,
			cash = ServerPreference.GetCash (), gold = ServerPreference.GetGold (),
			killPoints = ServerPreference.GetKP (), experiencePoints = ServerPreference.GetXP (),
			type = type
		};
		Post (owner, ServerConstants.PageName_Leaderboard, request, (code, msg, reply) => {
			LeaderBoard board = reply != null ? reply.LeaderBoard : null;
			List<LeaderBoardNewsBo> news = reply != null ? reply.LeaderBoardNews : null;
			onDone (code, msg, board, news);
		});
	}

	public static void PrintMessageInLog (string message)
	{
		Debug.Log ("[Server] " + message);
	}

	/// <summary>
	/// Posts the request on the owner's coroutine and hands the decoded reply (null when there is
	/// none) to onDone.
	/// </summary>
	public static void Post (MonoBehaviour owner, string page, object request, Action<ServerConstants.ResponceStatusCodes, string, Reply> onDone)
	{
		owner.StartCoroutine (PostAndRead (page, ServerConstants.GetJSONFromObject (request), onDone));
	}

	static IEnumerator PostAndRead (string page, string body, Action<ServerConstants.ResponceStatusCodes, string, Reply> onDone)
	{
		WWW www = new WWW (BaseURL + page, Encoding.UTF8.GetBytes (body));
		yield return www;

		if (!string.IsNullOrEmpty (www.error)) {
			PrintMessageInLog (page + " failed: " + www.error);
			onDone (ServerConstants.ResponceStatusCodes.NoResponce, ServerConstants.Responce_NoInternetError, null);
			yield break;
		}

		Reply reply = ServerConstants.GetValueFromJSON<Reply> (ServerConstants.GetDecryptedText (www.text));

		// A Ganginfo record is the server's wallet after its own change (mission rewards): it
		// replaces the cached record and the local wallet.
		if (reply.Ganginfo != null) {
			Constants.CachedServerData_GangBO = reply.Ganginfo;
			ServerPreference.SetCash (reply.Ganginfo.cash);
			ServerPreference.SetGold (reply.Ganginfo.gold);
			ServerPreference.SetKP (reply.Ganginfo.killPoints);
			ServerPreference.SetXP (reply.Ganginfo.experiencePoints);
		}

		bool success = reply.ResponseStatus == ServerConstants.ResponceStatusCodes.Success;
		onDone (reply.ResponseStatus, success ? ServerConstants.responseStatusSuccess : ServerConstants.Responce_ExceptionString, reply);
	}
}
