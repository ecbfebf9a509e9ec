/*
 * Runs a one-time tutorial for anti-air missiles and air strikes. Start either marks the saved
 * flag done and shows the guided-fire prompt, or deactivates itself when the flag is already set.
 * A guided-fire press shows a five-second explanation, then waits until the tagged enemy and
 * player are within 100 units, then points at the air-strike button. Pressing that button restores
 * the UI and closes the tutorial. The back button stays disabled while the tutorial is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleShipAntiAirTutorial : MonoBehaviour 
{
	public TextMesh TutorialText;
	public Transform ZoomArrow;
	public Transform AirStrikePointer;
	public Transform AirStrikeButton;
	public Transform GuidedStrikeButton;
	public Transform Joystick;
	public Transform FireButton;
	public GameObject [] uiToDisable;
	
	IEnumerator routine;
	
	void OnEnable () 
	{
		tempEvent.OnGuidedFire+=FirePressed;
		tempEvent.OnAirStrike+=AirStrikePressed;
		Constants.isBackButtonDisabled = true;
	}

	void OnDisable ()
	{
		tempEvent.OnGuidedFire-=FirePressed;
		tempEvent.OnAirStrike-=AirStrikePressed;
		Constants.isBackButtonDisabled = false;
	}
	
	// Use this for initialization
	void Start () 
	{	
		if(!Tank3DMenuTutorialManager.IsAirstrikeTutorialDone())
		{
			// The flag is saved before the tutorial finishes, so leaving partway through does not
			// show it again.
			Tank3DMenuTutorialManager.SetAirstrikeTutorialDone(1);
			ZoomArrow.gameObject.SetActive(true);
			// Disable UI
			foreach(GameObject obj in uiToDisable)
				obj.SetActive(false);
			
			GuidedStrikeButton.gameObject.SetActive(true);
			
			Constants.isBackButtonDisabled = true;
		}
		else
		{
			Constants.isBackButtonDisabled = false;
			this.gameObject.SetActive(false);
			return;
		}
		
		SetText("Use Anti-Air Missiles to take down the helicopter");
		
		LeanTween.scale(ZoomArrow.gameObject, Vector2.one * 0.7f, 0.5f).setLoopPingPong();
		Constants.isBackButtonDisabled = true;
	}
	
	void FirePressed()
	{
		if(ZoomArrow.gameObject.activeSelf)
		{
			ZoomArrow.gameObject.SetActive(false);
		
			// Disable UI
			foreach(GameObject obj in uiToDisable)
				obj.SetActive(false);
			
			SetText("Anti-Air Missiles can damage ships as well but are not very effective");
			
			StartCoroutine("ActivateAirStrikeAfterDelay");
		}
	}
	
	IEnumerator ActivateAirStrikeAfterDelay()
	{
		yield return new WaitForSeconds(5f);
		TutorialText.transform.parent.gameObject.SetActive(false);
		
		Joystick.gameObject.SetActive(true);
		FireButton.gameObject.SetActive(true);
		GuidedStrikeButton.gameObject.SetActive(true);
		
		GameObject enemyObject = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_ENEMY);
		GameObject playerObject = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER);
		// Polls once a second; the tagged objects are looked up only once, so the distance is
		// always measured between the objects found at that moment.
		while(Vector3.Distance(enemyObject.transform.position, playerObject.transform.position) > 100)
		{
			yield return new WaitForSeconds(1);
		}
	
		TutorialText.transform.parent.gameObject.SetActive(true);
		SetText("Hit Air-Strike button to order an air strike on enemy targets");
		
		foreach(GameObject item in uiToDisable)
			item.SetActive(false);
		AirStrikeButton.gameObject.SetActive(true);
		AirStrikePointer.gameObject.SetActive(true);
		
		LeanTween.scale(AirStrikePointer.gameObject, Vector2.one * 0.7f, 0.5f).setLoopPingPong();
	}

	void AirStrikePressed ()
	{
		// Both branches deactivate this object, which runs OnDisable and unsubscribes; uiToDisable
		// is re-enabled only when the pointer was showing.
		if(AirStrikePointer.gameObject.activeSelf)
		{
			AirStrikePointer.gameObject.SetActive(false);
		
			// Enable UI
			foreach(GameObject obj in uiToDisable)
				obj.SetActive(true);

			this.gameObject.SetActive(false);
		}
		else
		{
			this.gameObject.SetActive(false);
		}
		
		Constants.isBackButtonDisabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void SetText(string text)
	{
		// Stops any text animation already running, so a new message does not interleave with the
		// previous one's typing.
		if(routine != null)
			StopCoroutine(routine);
		
		routine = AnimateText(Constants.ResolveTextSize(text,25),25);
		StartCoroutine(routine);
	}
	
	IEnumerator AnimateText(string text, int speed)
	{
		int i = 1;
		while(i <= text.Length)
		{
			// Reveals one more character every 1/speed seconds; at speed 25, a 50-character string
			// takes about 2 seconds.
			TutorialText.text = text.Substring(0, i++);
			// Pause time between text animation
			yield return new WaitForSeconds(1f/speed);
		}
	}
}
