/*
 * Spawns pooled bullets from a stored muzzle transform. A player cannon fires one shot per setFire
 * call, and an enemy cannon fires in a repeating coroutine until stopped. Start creates the bullet
 * pool and, for player cannons, reads damage from saved preferences. setFire must run before any
 * shot, because getBullet reads the transform it stores. Fire chooses straight or homing behaviour
 * from mBulletPattern, and each bullet gets its speed, ownership and damage before launch.
 */
using UnityEngine;
using System.Collections;

public class Canon : MonoBehaviour {

    /// <summary>
    /// Pooled in Start and spawned for every shot; getBullet passes ownership and damage to each
    /// spawned Bullet through onSpawn.
    /// </summary>
    public Bullet bulletPrefab;

	public Constants.Bullet_Pattern mBulletPattern;
	public bool isTriggerOn;
    public bool isFiredByPlayer = true;

	/// <summary>
	/// Seconds between shots in the enemy loop only; a player cannon fires once per setFire call,
	/// so this value does not pace player shots.
	/// </summary>
	public float rateOfFire = 0.25f;
	public float angleOfFire = 90f;
	public int numberOfBullets = 2;

	public float bulletSpeed = 10f;

    public float startDelay = 1f;
    public float followShotTolerance = 2f;

	public bool isPlayerBullet = true;
	private Transform BulletTransform;
	public float mBulletDamage;

    private bool isFiring = false;

    void Start () {

        if (isFiredByPlayer)
        {
            setBulletDamage();
        }

        if (isTriggerOn){
			triggerOn();
		}

		// getBullet spawns through this pool, so shots rely on Start having run.
		ObjectPool.CreatePool<Bullet> (bulletPrefab);
		
	}

    void Update(){
    }

    public void triggerOn(){
        isTriggerOn = true;
        if (!isFiring)
        {
            isFiring = true;
        }
	}

	public void triggerOff(){
		isTriggerOn = false;
	}


    public void setFire(Transform posTransform){
		BulletTransform = posTransform;
		if (isFiredByPlayer){
            // One shot after startDelay; the enemy loop below is started by method name so
            // stopCPUFire can stop it by the same name.
            Invoke("Fire", startDelay);
        }else{
            StartCoroutine("continuousFire", startDelay);
        }

    }

    public void stopCPUFire(){
        StopCoroutine("continuousFire");
    }

    private void Fire(){
        if (!gameObject.activeSelf)
        {
            return;
        }

        // Patterns other than STRAIGHT and FOLLOW fall through and spawn nothing.
        switch (mBulletPattern)
        {
            case Constants.Bullet_Pattern.STRAIGHT:
                straightFire();
                break;
            case Constants.Bullet_Pattern.FOLLOW:
                followFire();
                break;
        }

		// isFiring stays set while the trigger is held and clears after the first shot taken with
		// it released.
		if (!isTriggerOn){
            isFiring = false;
        }
	}

    IEnumerator continuousFire(float delay)
    {
        // Runs after the delay until stopCPUFire or until the object is disabled or destroyed;
        // rateOfFire is read each pass, so changes apply to the next wait.
        yield return new WaitForSeconds(delay);
        while (true)
        {
            Fire();
            yield return new WaitForSeconds(rateOfFire);
        }
    }


    private void straightFire(){
        Bullet newBullet = getBullet();
        newBullet.shootSpeed = bulletSpeed;
        newBullet.fire();
    }

    private void followFire()
    {
        GameObject gObj;

        if (isFiredByPlayer)
        {
            // A player homing shot locks onto whichever object FindGameObjectWithTag returns for
            // the enemy tag; with none in the scene, no bullet is spawned and the shot is lost.
            gObj = GameObject.FindGameObjectWithTag("enemy");
            if (gObj == null)
            {
                return;
            }
        }
        else
        {
            // Enemy homing shots always aim at the object tagged Player.
            gObj = GameObject.FindGameObjectWithTag("Player").gameObject;
        }

        Bullet newBullet = getBullet();
        newBullet.shootSpeed = bulletSpeed;
        newBullet.startFollowShot( gObj, bulletSpeed, followShotTolerance);
    }

    private Bullet getBullet(){
		// Position and rotation are read at shot time, so each bullet starts wherever the stored
		// muzzle is at that moment.
		Bullet newBullet = bulletPrefab.Spawn (BulletTransform.position, BulletTransform.rotation);
		newBullet.onSpawn(isPlayerBullet,mBulletDamage);
		return newBullet;
	}

    private void setBulletDamage()
    {
        // Only player cannons take damage from saved preferences for the selected gun; enemy
        // cannons keep the serialized mBulletDamage.
        mBulletDamage = PreferenceManager.getAirGunAttack(Constants.currentSelectedGunAttack);
        
    }
}
