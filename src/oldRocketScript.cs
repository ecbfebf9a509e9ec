/*
 * A pooled rocket that, once fired, moves along its forward direction every frame with no exit
 * condition of its own, keeping its damage for getDamage.
 */
using UnityEngine;
using System.Collections;

public class oldRocketScript : MonoBehaviour 
{
	public float movementSpeed;
	int damage;
	
	public void fire(int pDamage)
	{
		damage = pDamage;
		StartCoroutine(straightFire());
	}
	
	public int getDamage()
	{
		return damage;
	}
	
	IEnumerator straightFire()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			transform.position += transform.forward * movementSpeed * Time.deltaTime;
			yield return Methods._sync(this);
		}	
	}
}
