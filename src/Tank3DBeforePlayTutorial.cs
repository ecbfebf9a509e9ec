/*
 * Runs the welcome tutorial in the main menu. While enabled it listens to two menu button events,
 * raises the static GoToGameplay flag and makes the scroll collider a trigger, and it undoes all
 * three on disable. Start hides the options buttons and logs an analytics event. ActivateObject
 * shows an object and types a message into its first empty TextMesh.
 */
using UnityEngine;
using System.Collections;

public class Tank3DBeforePlayTutorial : MonoBehaviour {

	public Transform[]			OptionsButtons;
	public Transform			PlayEnforcer;
	public BoxCollider			scroll;
	public static bool			GoToGameplay = false;


	void OnEnable() {

		MainMenu.OnPlayPressed += OnPlayPressed;
		MainMenu.OnLevel1Pressed += OnToGamePlayPressed;
		GoToGameplay = true;
		scroll.isTrigger = true;
	}

	void OnDisable() {
		MainMenu.OnPlayPressed -= OnPlayPressed;
		MainMenu.OnLevel1Pressed -= OnToGamePlayPressed;
		GoToGameplay = false;
		// The Unity null test also skips a collider that has already been destroyed by the time
		// OnDisable runs.
		if(scroll){
			scroll.isTrigger = false;
		}
	}
	
	void Start () {
		foreach(Transform OptionsButton in OptionsButtons){
			OptionsButton.gameObject.SetActive(false);
		}
		GAManager.LogDesignEvent("Welcome");
	}
	
	void Update () {
	
	}

	void OnPlayPressed() {
		GAManager.LogDesignEvent("Welcome:Play");
	}

	void ActivateObject(Transform objectToActivate, string str, int width) {
		objectToActivate.gameObject.SetActive(true);
		TextMesh[] texts = objectToActivate.GetComponentsInChildren<TextMesh>();
		foreach(TextMesh text in texts){
			// Only the first TextMesh with empty text gets the message, so a TextMesh that already
			// holds text is never overwritten.
			if(text.text.Equals(string.Empty)){
				SetText(text, str, width);
				break;
			}
		}
	}

	void SetText(TextMesh text, string str, int width) {
		StartCoroutine(AnimateText(text, Constants.ResolveTextSize(str, width), 28 ));
	}

	IEnumerator AnimateText(TextMesh text, string str, int speed) {
		int length=1;
		// Shows one more character every 1/speed seconds. At speed 28, a 56-character message
		// takes about two seconds.
		while (length<=str.Length) {
			text.text = str.Substring(0, length++);
			yield return new WaitForSeconds(1.0f/speed);
		}
	}

	void OnToGamePlayPressed() {
		GAManager.LogDesignEvent("Welcome:Play:Battle");
		PlayEnforcer.gameObject.SetActive(false);
	}


}
