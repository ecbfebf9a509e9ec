/// <summary>
/// One line of a leaderboard's reward table: the gold paid to players in the top topPercent.
/// </summary>
public class LeaderboarRewardBO
{
	public int topPercent;
	public int gold;
}
