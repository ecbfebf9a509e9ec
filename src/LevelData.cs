/// <summary>
/// One level's data: its mission type, how many enemies may escape on a PointAtoB mission, and its
/// enemy counts per kind (indexes of LMC.kpArray, at most five).
/// </summary>
public class LevelData
{
	public enum MissionType
	{
		PointAtoB,
		EliminateAll
	}

	public MissionType missionType;
	public int PABEscapeCount;
	public int[] enemyCount;
}
