/// <summary>
/// Holds infantry animation state codes, numbered from one: running, firing and death.
/// </summary>
public class ANIMSTATES{
	
	public enum Infantry{
		RUNNING = 1,
		FIRE = 2,
		DEATH = 3,
	}
}
