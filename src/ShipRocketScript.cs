/*
 * A pooled rocket that climbs at a -60 degree pitch for fireTime seconds, then aims once at the
 * target's position at that moment and flies straight on. timer is reset after the climb so a
 * reused instance climbs again, and the damage is read back through getDamage.
 */
using UnityEngine;
using System.Collections;

public class ShipRocketScript : MonoBehaviour {

	public float movementSpeed;
	int damage;
	
	Transform targetTransform;
	float timer;
	float fireTime = 3.0f;
	
	public void fire(int pDamage,Transform target)
	{
		damage = pDamage;
		targetTransform = target;
		transform.eulerAngles = new Vector3(-60,0,0);
		StartCoroutine(goUpCoroutine());
	}
	
	public int getDamage()
	{
		return damage;
	}
	
	IEnumerator goUpCoroutine()
	{
		while(timer <= fireTime)
		{
			yield return new WaitForEndOfFrame();
			transform.position += transform.forward * movementSpeed * Time.deltaTime;
			timer += Time.deltaTime;
			
			yield return Methods._sync(this);
		}
		
		timer = 0f;
		transform.LookAt(targetTransform.position);
		
		while(true)
		{
			yield return new WaitForEndOfFrame();
			transform.position += transform.forward * movementSpeed * Time.deltaTime;
			yield return Methods._sync(this);
		}
	}
}
