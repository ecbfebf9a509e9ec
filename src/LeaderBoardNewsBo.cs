/// <summary>
/// One news item sent with a leaderboard (JSON "LeaderBoardNews"), shown in the reward pop-up. The
/// screen reads no field of it.
/// </summary>
public class LeaderBoardNewsBo
{
}
