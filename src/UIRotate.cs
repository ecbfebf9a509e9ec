using UnityEngine;

public class UIRotate : MonoBehaviour 
{
	public float speed = 10f;
 
	// Update is called once per frame
	void Update () 
	{
		// Speed is in degrees per second around Z.
		transform.Rotate(0f, 0f, (speed) * Time.deltaTime);
	}
}
