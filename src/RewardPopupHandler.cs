using UnityEngine;
using System;

/// <summary>
/// Pop-up for one leaderboard news item (a reward won). SetUp shows it; closing it hides it and
/// runs the action given, which shows the next item. The news item carries no fields to show, so
/// the pop-up shows its own reward text.
/// </summary>
public class RewardPopupHandler : MonoBehaviour
{
	Action onClosed;

	public void SetUp(LeaderBoardNewsBo news, Action onClosed)
	{
		this.onClosed = onClosed;
		gameObject.SetActive(true);
	}

	public void OnClosePressed()
	{
		Action action = onClosed;
		onClosed = null;
		gameObject.SetActive(false);
		if (action != null)
			action();
	}
}
