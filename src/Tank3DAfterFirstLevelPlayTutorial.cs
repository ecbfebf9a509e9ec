/*
 * After the first level, moves the main menu to its levels section and, 0.7 seconds later, shows
 * PlayEnforcer with a typed congratulation. While enabled, it disables the back button and makes
 * the scroll collider a trigger, undoing both on disable.
 */
using TouchScript.Gestures;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tank3DAfterFirstLevelPlayTutorial : MonoBehaviour {

	public MainMenu menu;
	public Transform PlayEnforcer;

	public BoxCollider scroll;

	void OnEnable () 
	{
		Constants.isBackButtonDisabled = true;
		scroll.isTrigger = true;
	}

	void OnDisable()
	{
		Constants.isBackButtonDisabled = false;
		// The check skips the collider when it has already been destroyed by the time this
		// component is disabled.
		if (scroll)
			scroll.isTrigger = false;
	}

	IEnumerator Start () 
	{
		Constants.isBackButtonDisabled = true;
		menu.MoveToLevelsSection();
		
		yield return new WaitForSeconds(.7f);
		
		ActivateObject(PlayEnforcer,
						"Well done Captain! You performed remarkebaly as expected! Now start the next mission, we expect nothing less from you."
						,30);
	}

	void ActivateObject (Transform objectToActivate, string str, int width)
	{
		objectToActivate.gameObject.SetActive (true);
		TextMesh[] texts = objectToActivate.GetComponentsInChildren <TextMesh>();
		foreach (TextMesh text in texts)
		{
			// The message goes into the first child TextMesh whose text is empty, and into none if
			// every one already has text.
			if (text.text.Equals(string.Empty))
			{
				SetText(text, str, width);
				break;
			}
		}
	}

	void SetText(TextMesh text, string str, int width)
	{
		StartCoroutine(AnimateText(text, Constants.ResolveTextSize(str,width),28));
	}

	IEnumerator AnimateText(TextMesh text, string str,int speed)
	{
		int i = 1;
		while(i <= str.Length)
		{
			text.text = str.Substring(0, i++);
			// Pause time between text animation
			yield return new WaitForSeconds(1f/speed);
		}
	}
}
