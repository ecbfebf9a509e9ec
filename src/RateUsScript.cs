/*
 * Three button handlers for a rating prompt; each moves self to tween position 1, and two of them
 * also set HasRatedUs.
 */
using UnityEngine;

public class RateUsScript : MonoBehaviour
{
	public AnimateTweenUsingPositionArray self;

	public void OnYes()
	{
		Application.OpenURL("market://details?id=com.example.game");
		PreferenceManager.HasRatedUs = true;
		self.MoveToPostion(1, false, 0f);
	}

	public void OnMayBe()
	{
		// Unlike the other two handlers, this one leaves HasRatedUs unset.
		self.MoveToPostion(1, false, 0f);
	}

	public void OnDontShow()
	{
		PreferenceManager.HasRatedUs = true;
		self.MoveToPostion(1, false, 0f);
	}
}
