using UnityEngine;

/// <summary>
/// Base of the guided rockets: the damage a rocket carries and the explosion it leaves on impact.
/// The subclasses move the rocket and handle its collision.
/// </summary>
public class RocketScript : MonoBehaviour
{
	public GameObject explosionParticle;
	public float damage;

	/// <summary>
	/// Removes the rocket from the scene.
	/// </summary>
	public void KillObject()
	{
		Destroy(gameObject);
	}
}
