using UnityEngine;

/// <summary>
/// Play Games wrapper: achievements and leaderboard scores go to the active Social platform.
/// </summary>
public static class PlayServicesManager
{
	// Leaderboard ids of the game's three boards.
	public const string LEADERBOARD_XP = "<LEADERBOARD_ID_XP>";
	public const string LEADERBOARD_KILLS = "<LEADERBOARD_ID_KILLS>";
	public const string LEADERBOARD_HUNTS = "<LEADERBOARD_ID_HUNTS>";

	public static void UnlockAchievement(string achievementId)
	{
		Social.ReportProgress(achievementId, 100.0, delegate(bool success) {
			if (!success)
				Debug.LogWarning("Achievement not unlocked: " + achievementId);
		});
	}

	public static void SubmitScoreXP(int xp)
	{
		SubmitScore(xp, LEADERBOARD_XP);
	}

	public static void SubmitScoreKILLS(int kills)
	{
		SubmitScore(kills, LEADERBOARD_KILLS);
	}

	public static void SubmitScoreHUNTS(int hunts)
	{
		SubmitScore(hunts, LEADERBOARD_HUNTS);
	}

	static void SubmitScore(long score, string board)
	{
		Social.ReportScore(score, board, delegate(bool success) {
			if (!success)
				Debug.LogWarning("Score not submitted to " + board);
		});
	}
}
