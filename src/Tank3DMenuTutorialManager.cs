/*
 * Chooses which menu tutorial, if any, to show, and stores tutorial progress in PlayerPrefs. Start
 * waits one frame and then checks in order: the pre-play tutorial if it is not yet done, the
 * post-gameplay tutorial after exactly one played game, and the upgrade tutorial after two or more
 * games with at least 1100 cash. Whichever tutorial starts also turns off the back action; if none
 * starts, back is allowed. The static helpers read and write integer flags, where any nonzero
 * value means done.
 */
using UnityEngine;
using System.Collections;

public class Tank3DMenuTutorialManager : MonoBehaviour {

	public static string TANK3D_PREPLAY_TUTORIAL_IS_DONE = "TANK3D_PREPLAY_TUTORIAL_IS_DONE";
	public static string TANK3D_ARISTRIKE_TUTORIAL_IS_DONE = "TANK3D_ARISTRIKE_TUTORIAL_IS_DONE";
	public static string TANK3D_POSTGAMEPLAY_TUTORIAL_IS_DONE = "TANK3D_POSTGAMEPLAY_TUTORIAL_IS_DONE";
	public static string TANK3D_POSTPLAY_TUTORIAL_IS_DONE = "TANK3D_POSTPLAY_TUTORIAL_IS_DONE";
	public static string TANK3D_TUTORIAL_LEVEL_TRACK = "TANK3D_TUTORIAL_LEVEL_TRACK";

	public static bool IsGameplayDone = false;

	public Tank3DBeforePlayTutorial PrePlayTutorial;
	public Tank3DPostPlayTutorial PostPlayTutorial;
	public Tank3DAfterFirstLevelPlayTutorial PostTutorialPlayTutorial;

	IEnumerator Start () {
		// Waiting one frame puts these checks after the first frame's Start calls.
		yield return null;

		MainMenu.IsTutorialAllowed = true;
		if(!IsPrePlayTutorialDone()){
			Constants.IsBackAllowed = false;
			PrePlayTutorial.gameObject.SetActive(true);
		} 
		else if(!IsPostGameplayTutorialDone() && PreferenceManager.NumberOfTimesGameIsPlayed == 1){
			Constants.IsBackAllowed = false;
			PostTutorialPlayTutorial.gameObject.SetActive(true);
			// The flag is saved as soon as the tutorial is shown, so it appears at most once.
			SetPostGameplayTutorialDone(1);
		}
		else if(!IsPostPlayTutorialDone() && PreferenceManager.NumberOfTimesGameIsPlayed >=2 
		        && MainMenu.IsTutorialAllowed  && Constants.getPlayerCash() >= 1100)
		{
			Constants.IsBackAllowed = false;
			PostPlayTutorial.gameObject.SetActive(true);
			// Saving the flag waits 3 seconds. If this object is destroyed first, the coroutine
			// stops and the tutorial will show again.
			StartCoroutine("SetPostPlayTutorialDone");
			GAManager.LogDesignEvent("Mission" + 3 + ":Success:Upgrades");
		} else {
			Constants.IsBackAllowed = true;
		}
	}

	IEnumerator SetPostPlayTutorialDone() {
		yield return new WaitForSeconds(3);
		SetPostPlayTutorialDone(1);
	}

	/// <summary>
	/// Offers a second way to open the upgrade tutorial, gated on the level track being 3 instead
	/// of on the play count. Unlike Start, it does not mark the tutorial done.
	/// </summary>
	public void RunTutorialAfterCheck() {
		if(!IsPostPlayTutorialDone() && 
		   GetTutorialLevelTrack() == 3 && MainMenu.IsTutorialAllowed) 
		{
			Constants.IsBackAllowed = false;
			GAManager.LogDesignEvent("Mission" + 3 + ":Success:Upgrades");
			PostPlayTutorial.gameObject.SetActive(true);
		}
	}
	
	void Update () {
	
	}

	public static void SetPrePlayTutorialDone(int val) {
		PlayerPrefs.SetInt(TANK3D_PREPLAY_TUTORIAL_IS_DONE, val);
	}

	public static int GetPrePlayTutorialDone() {
		return PlayerPrefs.GetInt(TANK3D_PREPLAY_TUTORIAL_IS_DONE, 0);
	}

	/// <summary>
	/// Any nonzero stored value counts as done. A missing key reads as 0, which means not done.
	/// </summary>
	public static bool IsPrePlayTutorialDone() {
		return (PlayerPrefs.GetInt(TANK3D_PREPLAY_TUTORIAL_IS_DONE, 0) == 0)? false : true;
	}

	public static void SetAirstrikeTutorialDone(int val) {
		PlayerPrefs.SetInt(TANK3D_ARISTRIKE_TUTORIAL_IS_DONE, val);
	}
	
	public static int GetAirstrikeTutorialDone() {
		return PlayerPrefs.GetInt(TANK3D_ARISTRIKE_TUTORIAL_IS_DONE, 0);
	}

	public static bool IsAirstrikeTutorialDone() {
		return (PlayerPrefs.GetInt(TANK3D_ARISTRIKE_TUTORIAL_IS_DONE, 0) == 0)? false : true;
	}

	public static void SetPostGameplayTutorialDone(int val) {
		PlayerPrefs.SetInt(TANK3D_POSTGAMEPLAY_TUTORIAL_IS_DONE, val);
	}
	
	public static int GetPostGameplayTutorialDone() {
		return PlayerPrefs.GetInt(TANK3D_POSTGAMEPLAY_TUTORIAL_IS_DONE, 0);
	}

	public static bool IsPostGameplayTutorialDone() {
		return (PlayerPrefs.GetInt(TANK3D_POSTGAMEPLAY_TUTORIAL_IS_DONE, 0) == 0)? false : true;
	}

	public static void SetPostPlayTutorialDone(int val) {
		PlayerPrefs.SetInt(TANK3D_POSTPLAY_TUTORIAL_IS_DONE, val);
	}
	
	public static int GetPostPlayTutorialDone() {
		return PlayerPrefs.GetInt(TANK3D_POSTPLAY_TUTORIAL_IS_DONE, 0);
	}

	public static bool IsPostPlayTutorialDone() {
		return (PlayerPrefs.GetInt(TANK3D_POSTPLAY_TUTORIAL_IS_DONE, 0) == 0)? false : true;
	}

	/// <summary>
	/// Unlike the flags, this stores a level number, which RunTutorialAfterCheck compares with 3.
	/// </summary>
	public static void SetTutorialLevelTrack(int val) {
		PlayerPrefs.SetInt(TANK3D_TUTORIAL_LEVEL_TRACK, val);
	}
	
	public static int GetTutorialLevelTrack() {
		return PlayerPrefs.GetInt(TANK3D_TUTORIAL_LEVEL_TRACK, 0);
	}
}
