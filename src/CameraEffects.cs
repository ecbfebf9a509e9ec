using UnityEngine;
using System;

/// <summary>
/// Effects of the camera holder (tag "cameraholder"): a short shake when the player fires, a
/// stronger one when the player is hit, and the zoom toggle of the battle camera.
/// </summary>
public class CameraEffects : MonoBehaviour
{
	public static event Action<bool> OnZoomChanged;

	public float zoomedFieldOfView = 20f;

	public float fireShakeAmount = 0.2f;
	public float fireShakeTime = 0.1f;
	public float hitShakeAmount = 0.7f;
	public float hitShakeTime = 0.3f;

	private Camera zoomCamera;
	private float normalFieldOfView;
	private bool isZoomed;

	private float shakeAmount;
	private float shakeTimeLeft;
	private Vector3 restPosition;

	void Start()
	{
		zoomCamera = GetComponentInChildren<Camera>();
		normalFieldOfView = zoomCamera.fieldOfView;
	}

	void Update()
	{
		if (shakeTimeLeft <= 0)
		{
			return;
		}
		shakeTimeLeft -= Time.deltaTime;
		if (shakeTimeLeft > 0)
		{
			transform.localPosition = restPosition + UnityEngine.Random.insideUnitSphere * shakeAmount;
		}
		else
		{
			transform.localPosition = restPosition;
		}
	}

	public void fireShakeCamera()
	{
		shake(fireShakeAmount, fireShakeTime);
	}

	public void hitShakeCamera()
	{
		shake(hitShakeAmount, hitShakeTime);
	}

	void shake(float amount, float time)
	{
		if (shakeTimeLeft <= 0)
		{
			restPosition = transform.localPosition;
			shakeAmount = amount;
		}
		else
		{
			// A shake that starts during another keeps the first rest position and the stronger
			// amount.
			shakeAmount = Mathf.Max(shakeAmount, amount);
		}
		shakeTimeLeft = Mathf.Max(shakeTimeLeft, time);
	}

	/// <summary>
	/// Toggles between the normal and the zoomed view and tells the listeners which one is on.
	/// </summary>
	public void changeZoom()
	{
		isZoomed = !isZoomed;
		zoomCamera.fieldOfView = isZoomed ? zoomedFieldOfView : normalFieldOfView;
		if (OnZoomChanged != null)
		{
			OnZoomChanged(isZoomed);
		}
	}
}
