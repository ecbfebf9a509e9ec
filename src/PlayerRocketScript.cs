using UnityEngine;
using System.Collections;

/// <summary>
/// Homing rocket: once fired it steers toward the first object tagged "enemy" and moves forward
/// every frame.
/// </summary>
public class PlayerRocketScript : MonoBehaviour
{
	public float movementSpeed;
	public float rotationSpeed;
	int damage;
	
	GameObject target;
	float timer;
	float fireTime = 3.0f;
	
	public void fire(int pDamage,float startAngle)
	{
		damage = pDamage;
		transform.eulerAngles = new Vector3(startAngle,0,0);
		target = getEnemy();		// <- If Change made here, Change also in PlayerFireScript
		StartCoroutine(fireCoroutine());
	}

	public GameObject getEnemy ()
	{
		return GameObject.FindGameObjectWithTag("enemy");
	}
	
	public int getDamage()
	{
		return damage;
	}
	
	IEnumerator fireCoroutine()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			
			// A missing or deactivated target is swapped for the next enemy; when none is left the
			// rocket returns itself to the pool.
			if(target == null || !target.activeSelf)
			{
				 target = getEnemy();
				
				if(target == null)
				{
					this.Recycle ();
					yield break;
				}
			}
			
			// Turns only part of the way each frame, so rotationSpeed limits how sharply the
			// rocket can curve.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position), rotationSpeed * Time.deltaTime);
			transform.position += transform.forward * movementSpeed * Time.deltaTime;
			
			yield return Methods._sync(this);
		}
	}

}
