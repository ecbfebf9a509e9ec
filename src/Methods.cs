using UnityEngine;
using System.Collections;

/// <summary>
/// Small helpers shared by the scripts: pause, sound, text updates and the paused-aware frame wait.
/// </summary>
public static class Methods
{
	// True while the game is paused by pauseGame.
	public static bool isPausedVar = false;

	// The sound setting; the same one that PreferenceManager.getSoundStatus reads.
	public static bool isSoundEnabled
	{
		get { return PreferenceManager.getSoundStatus(); }
	}

	public static void pauseGame()
	{
		Time.timeScale = 0f;
		isPausedVar = true;
	}

	public static void resumeGame()
	{
		Time.timeScale = 1f;
		isPausedVar = false;
	}

	public static bool isPaused()
	{
		return isPausedVar && Time.timeScale == 0f;
	}

	/// <summary>
	/// Plays the source when sound is on.
	/// </summary>
	public static void playSound(AudioSource source)
	{
		if (source != null && isSoundEnabled)
			source.Play();
	}

	public static void UpdateText(TextMesh text, string value)
	{
		text.text = value;
	}

	/// <summary>
	/// To be yielded from a coroutine of mb: waits one frame (null) while the game runs; while it is
	/// paused, a wait on mb that lasts until the game resumes.
	/// </summary>
	public static object _sync(MonoBehaviour mb)
	{
		if (!isPaused())
			return null;
		return mb.StartCoroutine(waitWhilePaused());
	}

	static IEnumerator waitWhilePaused()
	{
		while (isPaused())
			yield return null;
	}

	public static GameObject getPlayer()
	{
		return GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER);
	}

	/// <summary>
	/// Where value lies between min and max, as a share: min gives 0, max gives 1.
	/// </summary>
	public static float getPercentage(float min, float max, float value)
	{
		return (value - min) / (max - min);
	}

	/// <summary>
	/// Counts the text from one whole number to the other over secs of real time (so it also runs
	/// while the game is paused), on a coroutine of host. An inactive host, which cannot run
	/// coroutines, sets the final number at once.
	/// </summary>
	public static void AnimateText(MonoBehaviour host, TextMesh text, int from, int to, float secs)
	{
		if (!host.gameObject.activeInHierarchy)
		{
			text.text = to.ToString();
			return;
		}
		host.StartCoroutine(countText(text, from, to, secs));
	}

	static IEnumerator countText(TextMesh text, int from, int to, float secs)
	{
		float start = Time.realtimeSinceStartup;
		float passed = 0f;
		while (passed < secs)
		{
			text.text = ((int)Mathf.Lerp(from, to, passed / secs)).ToString();
			yield return null;
			passed = Time.realtimeSinceStartup - start;
		}
		text.text = to.ToString();
	}
}
