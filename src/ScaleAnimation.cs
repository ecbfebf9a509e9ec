using UnityEngine;

/// <summary>
/// Pulses its object's scale while enabled (used on upgraded stat texts); disabling it puts the
/// scale back.
/// </summary>
public class ScaleAnimation : MonoBehaviour
{
	// How much larger the object gets at the top of a pulse (0.2 = 20%).
	public float amount = 0.2f;
	// Pulses per second.
	public float speed = 2f;

	Vector3 baseScale;
	float pulseTime;

	void OnEnable()
	{
		baseScale = transform.localScale;
		pulseTime = 0f;
	}

	void Update()
	{
		pulseTime += Time.deltaTime;
		float pulse = Mathf.Abs(Mathf.Sin(pulseTime * speed * Mathf.PI));
		transform.localScale = baseScale * (1f + amount * pulse);
	}

	void OnDisable()
	{
		transform.localScale = baseScale;
	}
}
