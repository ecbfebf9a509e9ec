using UnityEngine;

/// <summary>
/// A pooled fire effect (PoolHandler). fire() turns it to the given angle, gives its renderer the
/// material of the given index, plays its particles and returns it to the pool after playTime.
/// </summary>
public class FireEffectParticleScript : MonoBehaviour
{
	public Material[] materials;
	public float playTime = 1f;

	public void fire(Vector3 angle, int matId)
	{
		transform.eulerAngles = angle;
		if (matId >= 0 && matId < materials.Length)
		{
			GetComponentInChildren<Renderer>().material = materials[matId];
		}
		GetComponentInChildren<ParticleSystem>().Play();
		Invoke("recycle", playTime);
	}

	void recycle()
	{
		GetComponentInChildren<ParticleSystem>().Stop();
		this.Recycle();
	}
}
