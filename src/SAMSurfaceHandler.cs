using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Raises the SAM launcher from under the water and lowers it again, each as a tween of its local
/// height. The launcher starts hidden at its scene height and surfaces riseHeight above it.
/// </summary>
public class SAMSurfaceHandler : MonoBehaviour
{
	public float riseHeight = 5f;
	public float moveTime = 1.5f;
	// Time the launcher stays up, firing, before it dives again.
	public float stayUpTime = 6f;

	private float hiddenY;

	void Start()
	{
		hiddenY = transform.localPosition.y;
	}

	public void bringToSurface(Action onSurfaced)
	{
		LeanTween.moveLocalY(gameObject, hiddenY + riseHeight, moveTime).setOnComplete(onSurfaced);
	}

	/// <summary>
	/// Stays up for stayUpTime, then dives; onHidden runs once it is under the water.
	/// </summary>
	public void hideUnderWater(Action onHidden)
	{
		StartCoroutine(hideAfterStay(onHidden));
	}

	IEnumerator hideAfterStay(Action onHidden)
	{
		yield return new WaitForSeconds(stayUpTime);
		LeanTween.moveLocalY(gameObject, hiddenY, moveTime).setOnComplete(onHidden);
	}
}
