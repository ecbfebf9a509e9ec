// Stand-in for the game's server: an in-memory HTTP server on 127.0.0.1 for one player (buy, mission start/complete, item upgrades, leaderboards).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

/// <summary>
/// Answers the game's POSTs: the body is the encoded JSON request, the answer the encoded JSON
/// reply with "ResponseStatus" (the client's ResponceStatusCodes number). The wallet it holds is the
/// one each request reports; mission results add to it and are kept as leaderboard scores, and
/// leaderboard rewards add to it.
/// </summary>
public static class GameServer
{
	// Page names as the client sends them (ServerConstants.PageName_*; item upgrades go to the page
	// held in PageName_ItemUpgrades).
	const string PageBuy = "gw3d_store.aspx";
	const string PageMissionStart = "gw3d_sync.aspx";
	const string PageMissionComplete = "gw3d_MissionCompleted.aspx";
	const string PageItemUpgrades = "gw3d_InappGoldPurchase.aspx";
	const string PageLeaderboard = "gw3d_LeadersBoard.aspx";

	// ResponceStatusCodes values.
	const int Success = 1;
	const int StoreNotEnoughCash = 8;
	const int StoreNotEnoughGold = 9;
	const int NotEnoughEnergy = 11;

	// Energy a mission costs.
	const float EnergyPerMission = 10;

	// Reward tables: gold for the top 1, 5, 20 and 50 percent of each board.
	static readonly int[] TopPercents = { 1, 5, 20, 50 };
	static readonly int[][] RewardGold = { new[] { 50, 30, 20, 10 }, new[] { 200, 120, 80, 40 }, new[] { 800, 500, 300, 150 } };

	class Score
	{
		public string player;
		public DateTime when;
		public int points;
	}

	static HttpListener listener;
	static int port;
	static int cash, gold, killPoints, experiencePoints;
	static List<Score> scores = new List<Score> ();
	// The board periods whose reward a player has been paid ("player type start").
	static HashSet<string> rewarded = new HashSet<string> ();

	/// <summary>
	/// Starts the server and returns its base URL: on a free port the first time, on the same port
	/// after a Stop, still holding what it held (it is fresh only per process). decode/encode are
	/// the client's text encoding (ServerConstants.GetDecryptedText / GetEncryptedText).
	/// </summary>
	public static string Start (Func<string, string> decode, Func<string, string> encode)
	{
		if (port == 0)
		{
			var probe = new TcpListener (IPAddress.Loopback, 0);
			probe.Start ();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop ();
		}

		string url = "http://127.0.0.1:" + port + "/";
		listener = new HttpListener ();
		listener.Prefixes.Add (url);
		listener.Start ();
		var served = listener;
		new Thread (() => Serve (served, decode, encode)) { IsBackground = true }.Start ();
		return url;
	}

	public static void Stop ()
	{
		if (listener != null)
			listener.Close ();
		listener = null;
	}

	static void Serve (HttpListener l, Func<string, string> decode, Func<string, string> encode)
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = l.GetContext (); }
			catch (Exception) { return; } // stopped

			string page = context.Request.Url.AbsolutePath.TrimStart ('/');
			string body = new StreamReader (context.Request.InputStream, Encoding.UTF8).ReadToEnd ();
			byte[] answer = new byte[0];
			try
			{
				Dictionary<string, object> reply;
				using (JsonDocument request = JsonDocument.Parse (decode (body)))
					reply = Answer (page, request.RootElement);
				if (reply == null)
					context.Response.StatusCode = 404;
				else
					answer = Encoding.UTF8.GetBytes (encode (JsonSerializer.Serialize (reply)));
			}
			catch (Exception) // a request it cannot read
			{
				context.Response.StatusCode = 400;
			}
			context.Response.OutputStream.Write (answer, 0, answer.Length);
			context.Response.Close ();
		}
	}

	static int Int (JsonElement q, string name) { return q.GetProperty (name).GetInt32 (); }

	static Dictionary<string, object> Status (int code)
	{
		return new Dictionary<string, object> { { "ResponseStatus", code } };
	}

	/// <summary>
	/// The reply to one request, or null for an unknown page.
	/// </summary>
	static Dictionary<string, object> Answer (string page, JsonElement q)
	{
		switch (page)
		{
		case PageBuy:
		{
			cash = Int (q, "cash");
			gold = Int (q, "gold");
			int price = Int (q, "price");
			if (q.GetProperty ("isGold").GetBoolean ())
			{
				if (gold < price) return Status (StoreNotEnoughGold);
				gold -= price;
			}
			else
			{
				if (cash < price) return Status (StoreNotEnoughCash);
				cash -= price;
			}
			return Status (Success);
		}
		case PageMissionStart:
			if (Int (q, "status") == 1 && q.GetProperty ("energy").GetSingle () < EnergyPerMission)
				return Status (NotEnoughEnergy);
			return Status (Success);
		case PageMissionComplete:
		{
			cash = Int (q, "cash") + Int (q, "cashEarned");
			gold = Int (q, "gold") + Int (q, "goldEarned");
			killPoints = Int (q, "killPoints") + Int (q, "killPointsEarned");
			experiencePoints = Int (q, "experiencePoints") + Int (q, "xpEarned");
			scores.Add (new Score { player = q.GetProperty ("imei").GetString (), when = DateTime.UtcNow, points = Int (q, "killPointsEarned") });
			var reply = Status (Success);
			reply["Ganginfo"] = Gang ();
			return reply;
		}
		case PageItemUpgrades:
			cash = Int (q, "cash");
			gold = Int (q, "gold");
			return Status (Success);
		case PageLeaderboard:
		{
			cash = Int (q, "cash");
			gold = Int (q, "gold");
			killPoints = Int (q, "killPoints");
			experiencePoints = Int (q, "experiencePoints");
			var news = new List<object> ();
			var reply = Status (Success);
			reply["LeaderBoard"] = Board (Int (q, "type"), q.GetProperty ("imei").GetString (), news);
			reply["LeaderBoardNews"] = news;
			reply["Ganginfo"] = Gang ();
			return reply;
		}
		default:
			return null;
		}
	}

	// The wallet after the server's own change, as the client reads it (GangBO).
	static Dictionary<string, int> Gang ()
	{
		return new Dictionary<string, int> {
			{ "cash", cash }, { "gold", gold }, { "killPoints", killPoints }, { "experiencePoints", experiencePoints } };
	}

	/// <summary>
	/// Leaderboard type 1 (day), 2 (week, from Monday) or 3 (month), in UTC: each player's points
	/// in the period, sorted, give the tier thresholds; the asking player's own points are "count".
	/// </summary>
	static Dictionary<string, object> Board (int type, string player, List<object> news)
	{
		DateTime now = DateTime.UtcNow;
		DateTime dayEnd = now.Date.AddDays (1);
		DateTime weekEnd = now.Date.AddDays (7 - ((int)now.DayOfWeek + 6) % 7);
		DateTime monthEnd = new DateTime (now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Utc).AddMonths (1);
		DateTime start = type == 1 ? dayEnd.AddDays (-1) : type == 2 ? weekEnd.AddDays (-7) : monthEnd.AddMonths (-1);

		List<KeyValuePair<string, long>> rows = scores.Where (s => s.when >= start)
			.GroupBy (s => s.player)
			.Select (g => new KeyValuePair<string, long> (g.Key, g.Sum (s => (long)s.points)))
			.OrderByDescending (r => r.Value).ToList ();
		long own = rows.Where (r => r.Key == player).Select (r => r.Value).FirstOrDefault ();

		var board = new Dictionary<string, object> {
			{ "dailyRemainingSeconds", (dayEnd - now).TotalSeconds },
			{ "WeeklyRemainingSeconds", (weekEnd - now).TotalSeconds },
			{ "MonthlyRemainingSeconds", (monthEnd - now).TotalSeconds },
			{ "count", own },
			{ "TotalUserCount", rows.Count },
			{ "dilyRewardLeaderBoard", Rewards (0) },
			{ "WeeklyRewardLeaderBoard", Rewards (1) },
			{ "MonthlyRewardLeaderBoard", Rewards (2) }
		};
		// The points of the last player inside each top tier.
		foreach (int percent in TopPercents)
			board["Top" + percent + "Percent"] = rows.Count == 0 ? 0L : rows[(int)Math.Ceiling (rows.Count * percent / 100.0) - 1].Value;
		// The reward of the best top tier the player is in goes to the wallet once per period, told
		// by one news item (paid at once: a run does not last to the period's end).
		int tier = Array.FindIndex (TopPercents, percent => own > 0 && own >= (long)board["Top" + percent + "Percent"]);
		if (tier >= 0 && rewarded.Add (player + " " + type + " " + start.ToString ("o")))
		{
			gold += RewardGold[type - 1][tier];
			news.Add (new object ());
		}
		return board;
	}

	static List<Dictionary<string, int>> Rewards (int board)
	{
		return TopPercents.Select ((percent, i) => new Dictionary<string, int> { { "topPercent", percent }, { "gold", RewardGold[board][i] } }).ToList ();
	}
}
