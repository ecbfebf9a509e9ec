/*
 * Fires pooled ship rockets at the player every fireRate seconds, from startFiring until the
 * player is dead or stopFiring is called, flashing the muzzle on each shot. For each flash, the
 * muzzle is reset to its Awake scale, shrunk to zero over one second, then hidden.
 */
using UnityEngine;
using System.Collections;

public class ShipFireScript : MonoBehaviour {

	public GameObject Muzzle;
	public float fireRate;
	public int damage;
	
	Vector3 MuzzleScale;
	PlayerScript player;
	
	public AudioSource fireSound;
	
	// Use this for initialization
	void Awake () {
		player = Methods.getPlayer().GetComponent<PlayerScript>();
		MuzzleScale = Muzzle.transform.localScale;
	}
	
	public void startFiring()
	{
		StartCoroutine("fireRoutine");
	}
	
	public void stopFiring ()
	{
		StopCoroutine ("fireRoutine");
	}
	
	IEnumerator fireRoutine()
	{
		while (!player.isPlayerDead())
		{
			animateMuzzle();
			Methods.playSound(fireSound);
			ShipRocketScript shipRocket = PoolHandler.Instance.getShipRocket(Muzzle.transform.position);
			shipRocket.fire(damage, player.transform);
			yield return new WaitForSeconds(fireRate);
		}
	}
	
	void animateMuzzle()
	{
		Muzzle.SetActive(true);
		Muzzle.transform.localScale = MuzzleScale;
		LeanTween.scale(Muzzle, Vector3.zero, 1).setOnComplete(onMuzzleComplete);
	}
	
	void onMuzzleComplete()
	{
		Muzzle.SetActive(false);
	}
}
