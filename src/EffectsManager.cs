using UnityEngine;

/// <summary>
/// Scene-wide battle effects. GetInstance returns the manager of the scene, made on first use.
/// </summary>
public class EffectsManager : MonoBehaviour
{
	private static EffectsManager instance;

	public static EffectsManager GetInstance()
	{
		if (instance == null)
		{
			instance = new GameObject("EffectsManager").AddComponent<EffectsManager>();
		}
		return instance;
	}

	/// <summary>
	/// Plays an explosion at the object's position.
	/// </summary>
	public void AnimateBlast(GameObject target)
	{
		Instantiate(Resources.Load("Prefabs/Explosion"), target.transform.position, target.transform.rotation);
	}
}
