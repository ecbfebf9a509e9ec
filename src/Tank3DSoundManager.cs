/*
 * Plays or stops one of six assigned AudioSources chosen by the Sound value, with Play skipped
 * whenever PreferenceManager reports sound off. Exceptions, such as one from an unassigned source,
 * are caught and logged.
 */
using UnityEngine;
using System.Collections;

public class Tank3DSoundManager : MonoBehaviour {
	public enum Sound
    {
		TurretFire,
		TankFire,
		HitExplosion,
		Garage,
		TankMove,
		Purchase
		}

	public AudioSource TurretFire;
	public AudioSource TankFire;
	public AudioSource HitExplosion;
	public AudioSource Garage;
	public AudioSource TankMove;
	public AudioSource Purchase;
	
	private float MoveVolume = 0.6f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Play(Sound sound)
	{
		if(!PreferenceManager.getSoundStatus())
			return;
			try{
		if(sound == Sound.TurretFire)
			TurretFire.PlayOneShot(TurretFire.clip);
		if(sound == Sound.TankFire)
			TankFire.PlayOneShot(TankFire.clip);
		
		if(sound == Sound.HitExplosion)
			HitExplosion.PlayOneShot(HitExplosion.clip);		
		
		// Garage plays twice: 0.5 seconds after the call, then 3 seconds after that.
		if(sound == Sound.Garage)
			StartCoroutine(DelayedPlay(Garage,0.5f,3f));
		
		if(sound == Sound.TankMove)
		{
			// TankMove starts only when it is not already playing, so calling this every frame
			// does not restart it.
			if(!TankMove.isPlaying)
				TankMove.Play();
		}

		if(sound == Sound.Purchase) {
			Purchase.PlayOneShot(Purchase.clip);
		}
		
		}catch(System.Exception e){
		Debug.Log(e.Message);	}
	}
	
	IEnumerator DelayedPlay(AudioSource source,float firstDelay,float secondDelay)
	{
		yield return new WaitForSeconds(firstDelay);
		source.PlayOneShot(source.clip);
		yield return new WaitForSeconds(secondDelay);
		source.PlayOneShot(source.clip);
	}
	/// <summary>
	/// Stop ignores the sound setting and has no branch for Purchase.
	/// </summary>
	public void Stop(Sound sound)
	{
		try{
		if(sound == Sound.TurretFire)
			TurretFire.Stop();
		if(sound == Sound.TankFire)
			TankFire.Stop();
		if(sound == Sound.HitExplosion)
			HitExplosion.Stop();
		if(sound == Sound.Garage)
			Garage.Stop();
		
		if(sound == Sound.TankMove)
			TankMove.Stop();
		
		}catch(System.Exception e){
		Debug.Log(e.Message);	}
	}
}
