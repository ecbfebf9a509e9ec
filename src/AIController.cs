using UnityEngine;

/// <summary>
/// AI settings of an enemy, on its child named "AIController". HealthController and the rockets read
/// them: a hit unit calls its batch (or batchIdForHelp) for help when it falls to minHealthForHelp
/// or dies, units that canGoForHelp answer by heading for the player, and canTriggerOnHit sends a
/// unit at the player when it is hit.
/// </summary>
public class AIController : MonoBehaviour
{
	public bool canCallForHelp;
	public bool canGoForHelp;
	public bool canTriggerOnHit;
	public bool helperIsDifferentBatch;

	public int batchId;
	public int batchIdForHelp;

	public float minHealthForHelp = 30f;
}
