/*
 * Fires a set of rocket launchers one after another with a fixed delay, shaking the camera for
 * each shot, and rotates the turret about its own y-axis on request.
 */
using UnityEngine;
using System.Collections;

public class GuidedTurretController : MonoBehaviour
{
	public RocketController[] rocketControllers;

	public float turretDamage = 10;
	public float delayBetweenFires = 0.2f;

	void Start ()
	{
		// Each launcher receives the turret's damage at Start, overriding its own value.
		foreach (var rocketController in rocketControllers) {
			rocketController.damage = turretDamage;
		}
	}

	public void fire(){
		StartCoroutine (fireCorutine());
	}

	/// <summary>
	/// With three launchers and a 0.2 second delay, the last shot fires 0.4 seconds after the
	/// first.
	/// </summary>
	IEnumerator fireCorutine() {
		foreach (RocketController rocketController in rocketControllers) {
			rocketController.fire ();
			GameObject.FindGameObjectWithTag ("cameraholder").GetComponent<CameraEffects> ().fireShakeCamera ();
			yield return new WaitForSeconds(delayBetweenFires);
		}
		yield return null;
	}

	/* Rotates the turret around its y-axis */
	public void turnTurret(float turretTorque)
	{
		gameObject.transform.Rotate(new Vector3(0.0f, turretTorque, 0.0f));
	}
}
