using UnityEngine;

/// <summary>
/// Sits on a part of a ship model. While enabled, the part glows (its material's colour pulses
/// towards glowColor) if it is the part named by ComponentToGlow, the part an upgrade acts on.
/// </summary>
public class GlowScript : MonoBehaviour
{
	public enum ShipComponent
	{
		Hull, Arsenal
	}

	// The part whose upgrade is being confirmed.
	public static ShipComponent ComponentToGlow = ShipComponent.Hull;

	// The part this object belongs to.
	public ShipComponent component;
	public Color glowColor = Color.yellow;
	// Glow pulses per second.
	public float speed = 1.5f;

	Material material;
	Color baseColor;
	float glowTime;

	void OnEnable()
	{
		material = renderer.material;
		if (material != null)
			baseColor = material.color;
		glowTime = 0f;
	}

	void Update()
	{
		if (material == null)
			return;
		if (component == ComponentToGlow)
		{
			glowTime += Time.deltaTime;
			float amount = (1f - Mathf.Cos(glowTime * speed * 2f * Mathf.PI)) * 0.5f;
			material.color = Color.Lerp(baseColor, glowColor, amount);
		}
		else
		{
			material.color = baseColor;
		}
	}

	void OnDisable()
	{
		if (material != null)
			material.color = baseColor;
	}
}
