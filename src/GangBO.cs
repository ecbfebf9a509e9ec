/// <summary>
/// The server's record of the player (JSON "Ganginfo"): the wallet totals after a mission. Cached in
/// Constants.CachedServerData_GangBO.
/// </summary>
public class GangBO
{
	public int cash;
	public int gold;
	public int killPoints;
	public int experiencePoints;
}
