/// <summary>
/// One line of a leaderboard's reward table; the game reads none of its values.
/// </summary>
public class LeaderboarRewardBO
{
}
