/*
 * Scene-wide access point to the pools for old rockets, ship rockets, blood splats, shells and
 * fire effects. Awake publishes this object as Instance and creates each pool. The get methods
 * return a spawned instance for the caller to fire, while showSplat, spawnShell and
 * spawnFireEffect spawn the object and start it themselves. Callers must run after this Awake.
 */
using UnityEngine;

public class PoolHandler : MonoBehaviour {

	/// <summary>
	/// Holds whichever PoolHandler ran Awake last; a second one in a scene replaces the first.
	/// </summary>
	public static PoolHandler Instance { get; private set; }
	
	public oldRocketScript 	rocketPrefab;
	
	public ShipRocketScript shipRocketPrefab;
	
	public FireEffectParticleScript fireEffectPrefab;
	
	public BloodSplatScript bslpatPrefab;
	
	public DestroyBullet 	bulletPrefab;
	
	
	int rocketQuantity = 0;
	int	fireEffectQuantity = 0;
	
	void Awake () 
	{
		Instance = this;

		// Pools for rockets, splats, shells and fire effects are created here with five instances each.
		ObjectPool.CreatePool<oldRocketScript>( rocketPrefab, 5 );
		ObjectPool.CreatePool<ShipRocketScript>( shipRocketPrefab, 5 );
		ObjectPool.CreatePool<BloodSplatScript>( bslpatPrefab,5 );
		ObjectPool.CreatePool<DestroyBullet>( bulletPrefab, 5 );
		ObjectPool.CreatePool<FireEffectParticleScript>( fireEffectPrefab, 5 );
	}
	
	public oldRocketScript getRocket(Vector3 position)
	{
		return ObjectPool.Spawn(rocketPrefab, position);
	}
	
	public ShipRocketScript getShipRocket(Vector3 position)
	{
		return ObjectPool.Spawn(shipRocketPrefab, position);
	}
	
	public FireEffectParticleScript getFireEffect(Vector3 position)
	{
		return ObjectPool.Spawn(fireEffectPrefab, position);
	}
	
	public void showSplat(Vector3 pos)
	{
		BloodSplatScript splat = ObjectPool.Spawn(bslpatPrefab,pos);
		splat.playSplat();
	}
	
	public void spawnShell(Vector3 pos)
	{
		DestroyBullet bullet = ObjectPool.Spawn(bulletPrefab,pos);
		bullet.playAnim();
	}
	
	public void spawnFireEffect(Vector3 pos, Vector3 angle, int matId)
	{
		FireEffectParticleScript instance = ObjectPool.Spawn(fireEffectPrefab,pos);
		instance.fire(angle,matId);
	}
}
