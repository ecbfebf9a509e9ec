using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Slides its object between stored local positions. By convention position 0 is shown and 1 is
/// hidden. Tweens run on real time, so panels also move while the game is paused.
/// </summary>
public class AnimateTweenUsingPositionArray : MonoBehaviour
{
	// Local positions the object can be moved to.
	public Vector3[] positions;
	// Seconds one move takes.
	public float time = 0.4f;

	/// <summary>
	/// Moves to positions[index] after delay seconds, then calls onDone. With deactivateOnArrival
	/// the object is switched off once it has arrived (used for panels that are hidden for good).
	/// </summary>
	public void MoveToPostion(int index, bool deactivateOnArrival = false, float delay = 0f, Action onDone = null)
	{
		Vector3 target = positions[index];
		// A coroutine cannot run on an inactive object, so such a move starts at once.
		if (delay > 0f && gameObject.activeInHierarchy)
			StartCoroutine(moveAfter(delay, target, deactivateOnArrival, onDone));
		else
			move(target, deactivateOnArrival, onDone);
	}

	IEnumerator moveAfter(float delay, Vector3 target, bool deactivateOnArrival, Action onDone)
	{
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - start < delay)
			yield return null;
		move(target, deactivateOnArrival, onDone);
	}

	void move(Vector3 target, bool deactivateOnArrival, Action onDone)
	{
		LeanTween.moveLocal(gameObject, target, time).setUseEstimatedTime(true).setOnComplete(delegate()
		{
			if (deactivateOnArrival)
				gameObject.SetActive(false);
			if (onDone != null)
				onDone();
		});
	}
}
