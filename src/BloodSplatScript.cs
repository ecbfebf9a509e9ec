using UnityEngine;

/// <summary>
/// A pooled splat effect (PoolHandler.showSplat). playSplat plays its particles and returns it to
/// the pool after playTime.
/// </summary>
public class BloodSplatScript : MonoBehaviour
{
	public float playTime = 1f;

	public void playSplat()
	{
		GetComponentInChildren<ParticleSystem>().Play();
		Invoke("recycle", playTime);
	}

	void recycle()
	{
		GetComponentInChildren<ParticleSystem>().Stop();
		this.Recycle();
	}
}
