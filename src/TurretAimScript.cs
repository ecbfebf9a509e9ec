/*
 * Each LateUpdate sphere-casts 150 units ahead from this object with radius 5. A hit on an enemy
 * tank, SAM or land turret locks it as the shared target, puts AimSprite at its screen position
 * and restarts a 0.2-second hold. When the hold runs out, the lock clears and getTargettedShip
 * returns null to ShipController. The air aim sprite marks the first visible helicopter in range
 * from a list gathered at Start.
 */
using UnityEngine;
using System.Collections;
using P31RestKit;
using System.Collections.Generic;

public class TurretAimScript : MonoBehaviour
{
	private float targetRetireTime = 0f;		
	private Camera MainCameraObject;	
	private Vector3 screenPos;
	public GameObject AimSprite;
	public bool isTargeted = false;
	/// <summary>
	/// Static, so every instance shares one target, and the last LateUpdate to run decides it.
	/// </summary>
	private static GameObject targetShip;

	//---for aircraft aimer---//
	private ArrayList HelicoptersList;
	/// <summary>
	/// Compared with the squared distance, so the range is about 167 units.
	/// </summary>
	private float MAXdistance = 27950;
	private float MINdistance;
	private float MINdistance_HELICOPTER;
	private GameObject AirAimSprite;
	private float resetTime = 0.2f;

	// Use this for initialization
	void Start ()
	{
		targetRetireTime = 0f;
		isTargeted = false;


		MainCameraObject = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

		//---aircraft aiming---//

		HelicoptersList = new ArrayList();
		AirAimSprite = GameObject.FindGameObjectWithTag("AimAir").gameObject;
	
		UpdateList();
	}

	void LateUpdate ()
	{
		//---aircraft aiming---//
		AimAir();
		
		targetRetireTime += 1.0f * Time.deltaTime;
		 RaycastHit hit;
		Vector3 fwd = this.gameObject.transform.TransformDirection(Vector3.forward);
		Debug.DrawRay(this.gameObject.transform.position, fwd * 150f);
		if (Physics.SphereCast(this.gameObject.transform.position,5f, fwd, out hit, 150f))
		{
 			if (hit.collider.gameObject.CompareTag("EnemyTank") || hit.collider.gameObject.CompareTag(Constants.TANK3D_TAG_SAM) || hit.collider.gameObject.CompareTag("LandTurret"))
			{
				// The screen position is taken only on a hit, so during the hold the sprite stays
				// where the target was last seen.
				screenPos = MainCameraObject.WorldToScreenPoint(hit.collider.gameObject.transform.position);	
				 targetRetireTime = 0f;
				isTargeted = true;
				targetShip =hit.collider.gameObject;
			}
		}


		if (targetRetireTime > resetTime) {
			targetRetireTime = 0f;
			isTargeted = false;
		}
		if(isTargeted)
		{
			AimSprite.transform.localPosition = new Vector3(screenPos.x, screenPos.y, 0);
		}
		else
		{
			AimSprite.transform.localPosition = new Vector3(-200, 0, 0);
			targetShip = null;
		}

	}



	//----aircraft aiming code begins----//
	
	public void UpdateList ()
	{
		// Start builds the list once; helicopters tagged later are missed until this runs again.
		GameObject[] Helicopters = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_AIRATTACK);
		HelicoptersList.Clear();
		
		HelicoptersList.AddRange(Helicopters);
	}
	
	public void AimAir ()
	{
		
		if (HelicoptersList.Count > 0) {
			// The first match in list order wins, not the nearest one.
			foreach (GameObject plane in HelicoptersList) {
				if (this.IsVisible(plane) == true) {
					Vector3 heading = plane.transform.position - transform.position;
					float distance = heading.sqrMagnitude;
					if (distance < MAXdistance && distance > MINdistance_HELICOPTER) {
						this.SetAim(plane);
						return;
					}
				}
			}
		}
		SetAim(null);
		
	}
	
	private bool IsVisible (GameObject go)
	{
        // Renderer.isVisible is true when any camera renders the object, and a Renderer must exist
        // among its children.
        return go.GetComponentInChildren<Renderer>().isVisible;
	}
	
	public void SetAim (GameObject go)
	{
		if (go) {
			Vector3 screenpos = MainCameraObject.WorldToScreenPoint(go.transform.position);
			AirAimSprite.transform.localPosition = new Vector3(screenpos.x, screenpos.y, 0);
		} else {			
			AirAimSprite.transform.localPosition = new Vector3(-200, 0, 0);
		}
	}

	public static GameObject getTargettedShip(){
		return targetShip; 
	}
}
