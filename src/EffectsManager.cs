using UnityEngine;

/// <summary>
/// Scene-wide battle effects. GetInstance returns the manager of the scene, making one if the scene
/// has none.
/// </summary>
public class EffectsManager : MonoBehaviour
{
	private static EffectsManager instance;

	// Explosion played at a destroyed object; may be left empty.
	public GameObject blastPrefab;
	public float blastLifeTime = 3f;

	public static EffectsManager GetInstance()
	{
		if (instance == null)
		{
			instance = FindObjectOfType<EffectsManager>();
		}
		if (instance == null)
		{
			instance = new GameObject("EffectsManager").AddComponent<EffectsManager>();
		}
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Plays an explosion at the object's position.
	/// </summary>
	public void AnimateBlast(GameObject target)
	{
		if (blastPrefab == null)
		{
			Debug.Log("Blast at " + target.name + " " + target.transform.position);
			return;
		}
		GameObject blast = Instantiate(blastPrefab, target.transform.position, target.transform.rotation) as GameObject;
		Destroy(blast, blastLifeTime);
	}
}
