/*
 * On each enable, waits delay seconds and then tweens the local position to positionTarget over
 * time seconds with iTween, ping-ponging when shouldLoop is set. The local position from Awake is
 * kept so OnDisable can put it back when shouldResetOnDisable is set. With animation off, the
 * object jumps straight to the target, but only under that same flag.
 */
using UnityEngine;
using System.Collections;

public class AnimatedMoveToPosition : MonoBehaviour
{
	public Vector3 positionTarget;
	public bool shouldResetOnDisable;
	public float time = 1.0f;
	public float delay = 0.1f;
	public bool shouldAnimate =  true;
	
	public iTween.EaseType easetype = iTween.EaseType.linear;
	
	Vector3 positionOrignal;
	public bool shouldLoop;
	
	void Awake ()
	{
		positionOrignal = transform.localPosition;
	}
	
	void OnEnable ()
	{
		if (shouldAnimate)
		{
			StartCoroutine (startAfterDelay());
		}
		else
		{
			if (shouldResetOnDisable)
			{
				transform.localPosition = positionTarget;
			}
		}
	}
	
	void OnDisable ()
	{
		if (shouldResetOnDisable)
		{
			transform.localPosition = positionOrignal;
		}
	}
	
	IEnumerator startAfterDelay()
	{
		yield return new WaitForSeconds (delay);
		
		if (!shouldLoop)
		{
			iTween.MoveTo(gameObject, iTween.Hash("position", positionTarget, "time",time, "islocal", true, "easetype", easetype));
		}
		else
		{
			iTween.MoveTo(gameObject, iTween.Hash("position", positionTarget, "time",time, "islocal", true, "easetype", easetype, "looptype", iTween.LoopType.pingPong));
		}
	}
}
