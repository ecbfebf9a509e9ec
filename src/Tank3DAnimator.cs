/*
 * Lights Arrows one at a time at ArrowsPerSecond in an endless coroutine, hiding them all and
 * starting over after the last. Disabling leaves every non-null arrow shown.
 */
using UnityEngine;
using System.Collections;

public class Tank3DAnimator : MonoBehaviour {

	public Transform[] Arrows;
	public int ArrowsPerSecond;
	void OnEnable()
	{
		HideArrows();
		StartCoroutine(AnimateArrows());
	}
	
	void OnDisable()
	{
		foreach(Transform tr in Arrows)
		{
			if(tr != null)
				tr.gameObject.SetActive(true);
		}
	}

	IEnumerator AnimateArrows()
	{
		int index = 0;
		while(true)
		{
		// Four per second gives 0.25 seconds per arrow.
		yield return new WaitForSeconds(1.0f / ArrowsPerSecond);
		if(index == Arrows.Length)
		{
			index = 0;
			HideArrows();
		}
		Arrows[index++].gameObject.SetActive(true);
		}
	}

	void HideArrows()
	{
		foreach(Transform tr in Arrows)
		{
			tr.gameObject.SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
