using System.Collections.Generic;

/// <summary>
/// One leaderboard as the server sends it (JSON "LeaderBoard"): the player's own points for the
/// period, the points needed for each top tier, the number of participants, the seconds left in
/// each period and the reward tables.
/// </summary>
public class LeaderBoard
{
	public double dailyRemainingSeconds;
	public double WeeklyRemainingSeconds;
	public double MonthlyRemainingSeconds;

	// The player's own points in the period asked for.
	public long count;
	public long Top1Percent;
	public long Top5Percent;
	public long Top20Percent;
	public long Top50Percent;
	public int TotalUserCount;

	public List<LeaderboarRewardBO> dilyRewardLeaderBoard;
	public List<LeaderboarRewardBO> WeeklyRewardLeaderBoard;
	public List<LeaderboarRewardBO> MonthlyRewardLeaderBoard;
}
