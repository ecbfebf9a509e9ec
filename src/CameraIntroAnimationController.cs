/*
 * Plays a scripted camera intro. The UI and SmoothFollow are turned off, the camera is placed at a
 * start pose, and each AnimationSources entry tweens position and rotation with LeanTween while
 * its message types out. After the last entry, the camera fades to black, hands control back to
 * SmoothFollow, fades in, reactivates the UI and resets the joystick controls.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One intro step; rotataionDelta is added to the camera's current Euler angles, and both tweens
/// last time plus delayForText seconds.
/// </summary>
[System.Serializable]
public class AnimationSources
{
	public Vector3 localPosition;
	public Vector3 rotataionDelta;
	public string message;
	public float delayForText;
	public float time = 1f;
	public LeanTweenType tweenType = LeanTweenType.linear;
	
	public bool animatePosition = true;
	public bool animateRotation = true;
	
	public LeanTweenType tweenTypeRotation = LeanTweenType.linear;
}

public class CameraIntroAnimationController : MonoBehaviour 
{
	
	public Vector3 startingPosition;
	public Vector3 startingRotation;
	public AnimationSources [] animationData;
	public TextMesh textmesh;

	public GameObject [] UI;

	void Start () 
	{
		foreach (GameObject o in UI)
			o.SetActive (false);
		
		this.gameObject.GetComponent<SmoothFollow>().enabled = false;
		this.gameObject.transform.localPosition = startingPosition;
		this.gameObject.transform.localRotation = Quaternion.Euler(startingRotation);
		StartCoroutine(startAnimating());
	}
	
	IEnumerator startAnimating () 
	{
		Constants.isBackButtonDisabled = true;
		int i = 0;
		while (i < animationData.Length)
		{
			bool isAnimatingPosition = false;
			
			if (animationData[i].animatePosition)
			{
				isAnimatingPosition = true;
				LeanTween.moveLocal(this.gameObject, animationData[i].localPosition, animationData[i].time + animationData[i].delayForText)
					.setEase(animationData[i].tweenType)
					.setOnComplete	((obj)=> 
					                 {
						                // The completion callbacks clear these flags so the wait
						                // loop below can tell when both tweens have ended.
						                isAnimatingPosition = false;
					                 }
					                 );
			}
			bool isAnimatingRotation = false;
			
			if (animationData[i].animateRotation)
			{
				isAnimatingRotation = true;
				LeanTween.rotate(this.gameObject,
				                 this.gameObject.transform.localRotation.eulerAngles + animationData[i].rotataionDelta, 
				                 animationData[i].time + animationData[i].delayForText)
					.setEase(animationData[i].tweenTypeRotation)
					.setOnComplete	((obj)=> 
					                 {
						isAnimatingRotation = false;
					}
					                 );
			}
			
			
			if (animationData[i].message.Length > 0)
			{
				int j = 1;
				// Spreads the typing over time; example: time 2 with a 40-character message gives
				// 0.05 s per character, followed by delayForText more.
				float timeDelayForText = animationData[i].time / animationData[i].message.Length;
				while (j <= animationData[i].message.Length)
				{
					textmesh.text = animationData[i].message.Substring(0, j++);
					yield return new WaitForSeconds(timeDelayForText);
				}
				yield return new WaitForSeconds(animationData[i].delayForText);
			}
			else
			{
				textmesh.text = string.Empty;
			}

			// Waits for any tween still running so the next step starts from the pose this one
			// reached, which matters because the rotation target is relative to the current
			// angles.
			while (isAnimatingPosition ||  isAnimatingRotation)
				yield return null;
			
			textmesh.text = string.Empty;
			i++;
		}

		gameObject.GetComponent<CameraFade>().StartFade(new Color(0, 0, 0, 1), 1);
		
		yield return new WaitForSeconds(1.5f);
		
		gameObject.GetComponent<SmoothFollow>().enabled = true;
		
		yield return new WaitForSeconds(.75f);

		gameObject.GetComponent<CameraFade>().StartFade(new Color(0, 0, 0, 0), 2);

		foreach (GameObject o in UI)
			o.SetActive (true);
		
		FindObjectOfType<SingleJoyStickController>().ResetControls();
		
		Constants.isBackButtonDisabled = false;
	}
}
