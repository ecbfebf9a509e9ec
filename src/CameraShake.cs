/*
 * Shakes the camera around its rest position while shake is positive, then puts it back. shake
 * counts down by decreaseFactor per second, so setting it to 0.5 with factor 1 gives half a second
 * of shaking.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;
	
	public Transform camTransform;
	
	public float shake;
	
	private Vector3 originalPos;

	void Awake () {
		if (camTransform == null) {
			camTransform = (Transform)GetComponent (typeof(Transform));
		}
	}
	
	void OnEnable () {
		originalPos = camTransform.localPosition;
	}

	void Update () {
		if (shake > 0) {
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			shake -= Time.deltaTime * decreaseFactor;
		}
		else {
			shake = 0f;
			camTransform.localPosition = originalPos;
		}
	}
}
