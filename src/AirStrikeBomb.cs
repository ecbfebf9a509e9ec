/*
 * A pooled bomb that, once dropBomb is called, falls straight down until it is within 0.5 units of
 * the player height it was given. It then hides its mesh, plays a sound, turns on its particle
 * emitter and collider, and returns itself to the pool 1.5 seconds later. onSpawn resets these
 * visuals so a reused instance starts out visible with the particles off.
 */
using UnityEngine;
using System.Collections;

public class AirStrikeBomb : MonoBehaviour 
{
	const float RECYCLE_TIME = 1.5f;
	
	public ParticleEmitter particles;
	
	float playerY;
	float diff;
	float speed = 30f;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void onSpawn()
	{
		renderer.enabled = true;
		particles.emit = false;
		particles.collider.enabled = false;
	}

	public void dropBomb (float pY)
	{
		onSpawn();
		playerY = pY;
		StartCoroutine("drop");
	}

	IEnumerator drop()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			diff = Mathf.Abs(transform.position.y - playerY);
			transform.Translate(0,-(speed*Time.deltaTime),0);
			if(diff <= 0.5f)
			{
				StopCoroutine("drop");
				playExplosion();
			}
			yield return Methods._sync(this);
		}
	}
	
	void playExplosion()
	{
		Methods.playSound(audio);
		renderer.enabled = false;
		particles.collider.enabled = true;
		particles.emit = true;
		StartCoroutine("recycleBomb");
	}
	
	IEnumerator recycleBomb()
	{
		yield return new WaitForSeconds(RECYCLE_TIME);
		this.Recycle<AirStrikeBomb>();
	}

}
