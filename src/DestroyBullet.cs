using UnityEngine;

/// <summary>
/// A pooled shell or bullet-hit effect (PoolHandler.spawnShell, Bullet.explosionPrefab). playAnim
/// plays its animation and returns it to the pool after playTime.
/// </summary>
public class DestroyBullet : MonoBehaviour
{
	public float playTime = 0.5f;

	public void playAnim()
	{
		GetComponentInChildren<Animation>().Play();
		Invoke("recycle", playTime);
	}

	void recycle()
	{
		GetComponentInChildren<Animation>().Stop();
		this.Recycle();
	}
}
