/*
 * Wakes a submerged SAM site when the player tank enters its trigger. It shows the health slider
 * and surfaces, and the surfacing callback enables the first child cannon and starts the dive; the
 * dive's callback switches every cannon off and hides the slider. Ten seconds after each dive the
 * cycle starts again, whether or not the player is still inside. Leaving the trigger only disables
 * the cannons.
 */
using UnityEngine;
using System.Collections;

public class Tank3DSAMController : MonoBehaviour
{

	private Tank3DSAMCannon cannon;

	public HealthController HPController;

	// Use this for initialization
	void Start()
	{
		HPController.enableHPSlider (false);
	}

	// Update is called once per frame
	void Update()
	{
	
	}

	void OnTriggerExit (Collider other)
	{
		if (other.CompareTag (Constants.TANK3D_TAG_PLAYER))
		{
			foreach (Tank3DSAMCannon cannon in GetComponentsInChildren<Tank3DSAMCannon> ()) {
				cannon.enabled = false;
			}
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag (Constants.TANK3D_TAG_PLAYER))
		{
			startAttacking ();
		}
	}

	void startAttacking ()
	{
		SAMSurfaceHandler surfaceHandler = gameObject.GetComponent<SAMSurfaceHandler> ();
		cannon = GetComponentInChildren<Tank3DSAMCannon> ();
		HPController.enableHPSlider (true);
		surfaceHandler.bringToSurface (() => { 
						cannon.enabled = true;
						surfaceHandler.hideUnderWater (() => { 
								Tank3DSAMCannon[] cannons = GetComponentsInChildren<Tank3DSAMCannon> ();
								foreach (var cannon in cannons) {
										cannon.enabled = false;
								}
								HPController.enableHPSlider (false);
								StartCoroutine ("attackAgain");
				

						});
		
				});
	}

	IEnumerator attackAgain ()
	{
		yield return new WaitForSeconds (10f);
		startAttacking ();
	}
}
