using UnityEngine;
using System;

/// <summary>
/// The error screen with Retry and Cancel. ShowErrorScreen shows the message; each button hides the
/// screen and then runs the action given for it.
/// </summary>
public class ErrorScreenHandler : MonoBehaviour
{
	public TextMesh message;

	Action onRetry;
	Action onCancel;

	public void ShowErrorScreen(string msg, Action onRetry, Action onCancel = null)
	{
		this.onRetry = onRetry;
		this.onCancel = onCancel;
		message.text = msg;
		gameObject.SetActive(true);
	}

	public void OnRetryPressed()
	{
		Action action = onRetry;
		onRetry = null;
		onCancel = null;
		gameObject.SetActive(false);
		if (action != null)
			action();
	}

	public void OnCancelPressed()
	{
		Action action = onCancel;
		onRetry = null;
		onCancel = null;
		gameObject.SetActive(false);
		if (action != null)
			action();
	}
}
