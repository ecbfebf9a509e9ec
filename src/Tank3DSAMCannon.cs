/*
 * Fires one guided rocket each time the cannon component is enabled. The rocket climbs to
 * ShootHeight, then turns and homes on the object tagged PlayerTank while a warning disc marks the
 * player's x and z. IsFiring stays true from launch until the rocket is gone or below y = -10.
 * After TimeBetweenFire, a cannon that is still enabled enables its siblings and disables itself,
 * so cannons under one parent take turns. Deactivate waits for IsFiring to clear before switching
 * the object off.
 */
using UnityEngine;
using System.Collections;

public class Tank3DSAMCannon : MonoBehaviour
{

	public GameObject BulletPrefab;
	public float ShootHeight;
	public float TimeBetweenFire;
	public float LaunchSpeed;
	public float StrikeSpeed;
	public GameObject FireEffect;

	private Transform Player;
	public Transform WarningDisc;
	private Transform Target;
	public GameObject Barrel;
	public bool IsFiring;

	private GameObject fireEffect;

	// Use this for initialization
	void Start()
	{
		Player = GameObject.FindGameObjectWithTag ("PlayerTank").transform;	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	void OnEnable ()
	{
		// A shot still in flight from before a switch-off finishes and hands over as usual.
		if (!IsFiring)
			StartCoroutine("FireRoutine");
	}

	void OnDisable ()
	{
	}


	IEnumerator FireRoutine()
	{
		float Recoil = 1f;
		float RecoilTime = 0.25f;
		IsFiring = true;
		// Recoil: the barrel drops 1 unit over 0.125 s, then the completion callback raises it 1
		// unit over another 0.125 s.
		LeanTween.moveLocalY (Barrel, Barrel.transform.localPosition.y - Recoil, RecoilTime / 2).setOnComplete (() => { 
						LeanTween.moveLocalY (Barrel, Barrel.transform.localPosition.y + Recoil, RecoilTime / 2); 
				});

		GameObject rocket = Instantiate (BulletPrefab, transform.position, Quaternion.Euler (Vector3.left * 90)) as GameObject;
		fireEffect = Instantiate (FireEffect, transform.position, Quaternion.Euler (Vector3.right * 90)) as GameObject;

		StartCoroutine ("destroyFireEffect");  

		Vector3 targetHeightVector = rocket.transform.position + Vector3.up * ShootHeight;
		float targetAttainedThreshold = 2;
		// RocketScript stays off during the climb, which this loop drives, and is switched back on
		// once the rocket turns toward the player.
		rocket.GetComponent<RocketScript> ().enabled = false;
		// The climb ends once the rocket is within 2 units of the point ShootHeight above the
		// spawn position. It moves LaunchSpeed units per second along the rocket's forward axis.
		while (Vector3.Distance (rocket.transform.position, targetHeightVector) > targetAttainedThreshold)
		{
			rocket.transform.Translate (rocket.transform.forward * LaunchSpeed * Time.deltaTime, Space.World);
			yield return new WaitForEndOfFrame ();
		}
		rocket.transform.LookAt (Player);

		if (Player != null)
		{
			WarningDisc.gameObject.SetActive (true);
			WarningDisc.renderer.enabled = true;
			WarningDisc.position = new Vector3 (Player.transform.position.x, WarningDisc.position.y, Player.transform.position.z);
		}
		rocket.GetComponent<RocketScript> ().enabled = true;


		while (rocket != null && rocket.transform.position.y > -10f)
		{
			rocket.transform.LookAt (Player);
			rocket.transform.Translate (rocket.transform.forward * StrikeSpeed * Time.deltaTime, Space.World);
			yield return new WaitForEndOfFrame ();
		}
		WarningDisc.gameObject.SetActive (false);
		IsFiring = false;
		yield return new WaitForSeconds (TimeBetweenFire);
		// Coroutines keep running on a disabled component, so this check stops a cannon that was
		// switched off mid-shot from handing over to its siblings.
		if (enabled)
		{
			EnableSiblingCannon ();
		}
	}


	/// <summary>
	/// Looks for sibling cannon and enables it, and disables self.
	/// </summary>
	void  EnableSiblingCannon ()
	{
		// The parent's list includes this cannon, hence the skip. With two cannons they alternate;
		// with three or more, all the others are enabled at once.
		Tank3DSAMCannon[] cannons = transform.parent.GetComponentsInChildren<Tank3DSAMCannon> ();
		foreach (var cannon in cannons)
		{
			if (cannon != this)
			{
				cannon.enabled = true;
			}
		}
		enabled = false;
	}

	public void Deactivate ()
	{
		StartCoroutine (DeactivateAfterFire ());
	}

	IEnumerator destroyFireEffect ()
	{
		yield return new WaitForSeconds (1f);
		Debug.Log ("destroyFireEffect");
		Destroy (fireEffect);
	}

	IEnumerator DeactivateAfterFire ()
	{
					while (IsFiring)
					{
								yield return new WaitForEndOfFrame ();
						}
		gameObject.SetActive (false);
	}
}
