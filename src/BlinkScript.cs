/*
 * Sinks the object to WarningDiscHeight on start and, each time it is enabled, starts a loop that
 * flips the renderer's visibility every BlinkTime seconds.
 */
using System.Collections;
using UnityEngine;

public class BlinkScript : MonoBehaviour {

	public static float WarningDiscHeight = -0.1f;

	public float  BlinkTime;// Blink duration in seconds
	void Start () {
		transform.position = new Vector3(transform.position.x, WarningDiscHeight, transform.position.z);
	}
	
	void Update () {
		
	}

	void OnEnable(){
		StartCoroutine("StartBlinking");
	}

	void OnDisable()
	{
	}

	IEnumerator StartBlinking () {
		while(true==true)
		{
			yield return new WaitForSeconds(BlinkTime);
			renderer.enabled = !renderer.enabled;
		}	
	}
}
