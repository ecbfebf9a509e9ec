/*
 * Runs an air strike in three stages. launchStrike puts the jet back at its cached start, aims it
 * at the player in the horizontal plane only, and flies it forward each frame. Once the jet
 * reaches or passes the player's z, it spawns a level-dependent number of pooled bombs with random
 * tilts. Five seconds later it stops the flight, raises OnAirstrikeComplete and hides the jet.
 * setPowerDetails also writes the strike damage into Constants.
 */
using UnityEngine;
using System.Collections;

public class AirStrikeScript : MonoBehaviour {
	
	public static event System.Action OnAirstrikeComplete;

	public GameObject player;
	public GameObject jet;
	public AirStrikeBomb bombPrefab;
	public float SPEED = 100f;
	
	float distance;
	
	const float MAX_THROW_ANGLE = 15;
	const float DROP_BOMB_DISTANCE = 0.2f;
	const float ROTATION_SPEED = 100;
	
	int mAirStrikeLevel;
	int mTotalBombs;
	bool bombsDropped;

	Vector3 startingPos;
	
	public AudioSource jetSound;
	public AudioSource launchSound;
	
	// Use this for initialization
	void Start () 
	{
		//Cache the setting first
		setPowerDetails();
		
		// Preload bombs
		ObjectPool.CreatePool<AirStrikeBomb>(bombPrefab,mTotalBombs);
	}
	

	public void launchStrike()
	{
		resetPowerSettings();
		StartCoroutine("moveJets");

		Methods.playSound (jetSound);
	}
	
	public void resetPowerSettings()
	{
		bombsDropped = false;
		jet.SetActive(true);
		jet.transform.position = startingPos;
		jet.transform.LookAt(player.transform.position);
		// Pitch is cleared and only yaw and roll are kept from LookAt, so the jet flies level
		// instead of diving toward the player.
		jet.transform.eulerAngles = new Vector3(0, jet.transform.eulerAngles.y, jet.transform.eulerAngles.z);
		setPowerDetails();
	}

	IEnumerator moveJets()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			distance = jet.transform.position.z - player.transform.position.z;

			// Drops when the jet reaches the player's z or has crossed it in its flight direction,
			// however far it moves a frame; bombsDropped limits the drop to once per strike.
			if((Mathf.Abs(distance) < DROP_BOMB_DISTANCE || distance * jet.transform.forward.z > 0) && !bombsDropped)
			{
				Methods.playSound (launchSound);
				bombsDropped = true;

				for(int i = 0; i < mTotalBombs; i++)
				{
					AirStrikeBomb bomb;
					// Each sign is -1 or 1, so a bomb can tilt by up to MAX_THROW_ANGLE degrees
					// either way around x and around z; the integer Random.Range gives 0–99, so
					// the values 51–99 (49 in 100) give -1.
					float sign = (Random.Range(0,100) > 50) ? -1 : 1;
					float sign2 = (Random.Range(0,100) > 50) ? -1 : 1;
					
					bomb = bombPrefab.Spawn(jet.transform.position,
					                        Quaternion.Euler(sign2 *Random.Range(0,MAX_THROW_ANGLE),0,sign *Random.Range(0,MAX_THROW_ANGLE)));
					bomb.dropBomb(player.transform.position.y);
				}
				
				StartCoroutine("recycleSelf");
			}
			
			jet.transform.position += jet.transform.forward * SPEED * Time.deltaTime;
			yield return Methods._sync(this);
		}
	}
	
	IEnumerator recycleSelf()
	{
		yield return new WaitForSeconds(5f);
		StopCoroutine("moveJets");
		if(OnAirstrikeComplete != null)
		{
			OnAirstrikeComplete();
		}
		jet.SetActive(false);
	}
	
	public void setPowerDetails()
	{
		startingPos = jet.transform.position;
		mAirStrikeLevel = PreferenceManager.getAirStrikeLevel();
		
		// Example: a level at or above LV_AIRSTRIKE_3 gives 18 bombs, and the damage is 30 + level
		// * 5, so level 2 gives 40.
		if(mAirStrikeLevel >= Constants.LV_AIRSTRIKE_3)
		{
			mTotalBombs = 18;
		}
		else if(mAirStrikeLevel >= Constants.LV_AIRSTRIKE_2)
		{
			mTotalBombs = 14;
		}
		else
		{
			mTotalBombs = 10;
		}
		
		Constants.AIRSTRIKE_DAMAGE = 30 + mAirStrikeLevel * 5;
	}
}
