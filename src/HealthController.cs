using UnityEngine;
using System.Collections;

public class HealthController : MonoBehaviour
{
    private int hits = 0;
    public float damage = 10f;
    public float health = 100f;

    private Camera MainCameraObject;
    public AudioClip ac;

    public GameObject HealthBarSlider;

    public GameObject explosionParticle;
    /*#######################
     *		new logic
    #########################*/
    private float totalHealth;
    public float TotalHealth
    {
        get { return totalHealth; }
    }

    public FillerBar healthBar;
    public int killGoldValue = 0;
    public int killCashValue = 700;

    public Renderer[] toBlackenOnDeath;
    public Color deadColor;

    public System.Action onDeath = () => { };

    public GameObject gun;
    public GameObject turret;
    public Vector3 forceVectorGun;
    public Vector3 forceVectorTurret;

	public GameObject[] ObjectsToDisable;

	float TimeToReclaim=5.0f; //if destroyed

	// Use this for initialization
	void Start()
    {
        MainCameraObject = GameObject.FindGameObjectWithTag("MainCamera").GetComponentInChildren<Camera>();
        totalHealth = health;
        if (healthBar != null)
        {
            //ia using a default min of 0 and max of 1
            healthBar.min = 0.0f;
            healthBar.max = 1.0f;
            healthBar.value = 1.0f;
        }


    }

    void Update()
    {
        if (this.gameObject.tag.CompareTo(Constants.TANK3D_TAG_ENEMY) == 0 || 
		this.gameObject.tag.CompareTo(Constants.TANK3D_TAG_SAM) == 0 ||
        this.gameObject.tag.CompareTo(Constants.TANK3D_TAG_AIRATTACK) == 0||
        this.gameObject.tag.CompareTo("LandTurret") == 0)
        {
            Vector3 screenPos = MainCameraObject.WorldToScreenPoint(this.gameObject.transform.position);

            HealthBarSlider.transform.localPosition = new Vector3(screenPos.x - 20, screenPos.y + Screen.height / 40, 0);
        }
      



    }

    public void enableHPSlider(bool val)
    {
        HealthBarSlider.SetActive(val);
    }

    /*[UISLIDER]: function that applies damage to
     * this object and also updates the child health bar
     * 
     * damage:the ammount of damage
     * */
    public void getHitWithDamage(float damage)
    {
        if (this.health <= 0)
        {
            return;
        }
        else
        {
            this.hits=this.hits+1;
            this.health = this.health - damage;

            this.HealthBarSlider.GetComponent<UISlider>().value = this.health / this.totalHealth;

			if(this.gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
			{
				Tank3DSoundManager tank3DSoundManager=GameObject.FindObjectOfType<Tank3DSoundManager>();
				
				tank3DSoundManager.Play(Tank3DSoundManager.Sound.HitExplosion);

			}

			if (this.gameObject.tag == Constants.TANK3D_TAG_ENEMY)
            {              
				if(this.health <= 0)
                {
                     if (this.GetComponentInChildren<AIController>().canCallForHelp)
                    {
                        Debug.Log("calling for help");
                        this.callHelpingNPC();

                    }
                    Object.Instantiate(explosionParticle, transform.position, transform.rotation);
                    Invoke("DelayedDestroy", 0.2f);

                    if (hits > 2)
                    {
                        Constants.EnemiesThatTookMoreThanTwoHits += 1;
                    }
                }
                else
                    if (this.health <= this.GetComponentInChildren<AIController>().minHealthForHelp)
                    {
                        if (this.GetComponentInChildren<AIController>().canCallForHelp)
                        {
                            Debug.Log("calling for help");
                            this.callHelpingNPC();

                        }
                    }

            }
            else
                if (this.gameObject.tag == Constants.TANK3D_TAG_AIRATTACK)
                {
					bool has_ai_controller=this.GetComponentInChildren<AIController>() != null;
                if (this.health <= 0)
                {
						if (has_ai_controller && this.GetComponentInChildren<AIController>().canCallForHelp)
						{
							Debug.Log("calling for help");
							this.callHelpingNPC();
						}
						
						Object.Instantiate(explosionParticle, transform.position, transform.rotation);
                    Invoke("DelayedDestroy", 0.2f);
                    if (hits > 2)
                    {
                            Constants.EnemiesThatTookMoreThanTwoHits += 1;
                    }
                }
					else
						if (has_ai_controller && this.health <= this.GetComponentInChildren<AIController>().minHealthForHelp)
						{
							if (this.GetComponentInChildren<AIController>().canCallForHelp)
							{
								Debug.Log("calling for help");
								this.callHelpingNPC();

							}
					}

            }
			else
				if (this.gameObject.tag == Constants.TANK3D_TAG_PLAYER)
            {
                               
                                  
				if((health/TotalHealth)<0.3f)
					Constants.PlayerWasHeavilyDamaged=true;
                    if (this.health <= 0)
                    {
               

                        Object.Instantiate(explosionParticle, transform.position, transform.rotation);
                        this.collider.enabled = false;
                        Invoke("DelayedDestroy", 0.2f);

                    }
                    
                

            }
            else
                if (this.gameObject.tag ==Constants.TANK3D_TAG_SAM)
                {
                    if (this.health <= 0)
                    {
                        if (this.GetComponentInChildren<AIController>().canCallForHelp)
                        {
                            Debug.Log("calling for help");
                            this.callHelpingNPC();

                        }
                        Object.Instantiate(explosionParticle, transform.position, transform.rotation);
                        Invoke("DelayedDestroy", 0.2f);
                        if (hits > 2)
                        {
                            Constants.EnemiesThatTookMoreThanTwoHits += 1;
                        }
                    }
                    else
                        if (this.health <= this.GetComponentInChildren<AIController>().minHealthForHelp)
                        {
                            if (this.GetComponentInChildren<AIController>().canCallForHelp)
                            {
                                Debug.Log("calling for help");
                                this.callHelpingNPC();

                            }
                        }

                }
                else
                    if(this.gameObject.tag.CompareTo("LandTurret")==0)
                    {
                        if (this.health <= 0)
                        {
                            if (this.GetComponentInChildren<AIController>().canCallForHelp)
                            {
                                Debug.Log("calling for help");
                                this.callHelpingNPC();

                            }
                            Object.Instantiate(explosionParticle, transform.position, transform.rotation);
                            Invoke("DelayedDestroy", 0.2f);
                            if (hits > 2)
                            {
                                Constants.EnemiesThatTookMoreThanTwoHits += 1;
                            }
                        }
                        else
                            if (this.health <= this.GetComponentInChildren<AIController>().minHealthForHelp)
                            {
                                if (this.GetComponentInChildren<AIController>().canCallForHelp)
                                {
                                    Debug.Log("calling for help");
                                    this.callHelpingNPC();

                                }
                            }
                    }

            if (healthBar != null)
            {
                //updating the healthbar slider value with the remaining proportional health
                healthBar.updateBar(this.health / totalHealth  );
            }
            if (this.health <= 0)
            {
                this.SendMessage("HealthControllerDeathHook", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                this.SendMessage("HealthControllerHitHook", SendMessageOptions.DontRequireReceiver);
            }
        }

    }

    void callHelpingNPC()
    {
        GameObject[] allAiBombers = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_AIRATTACK);

        foreach (GameObject bomberActor in allAiBombers)
        {
            int thisUnitBatchForHelp = this.GetComponentInChildren<AIController>().batchId;

            if (this.GetComponentInChildren<AIController>().helperIsDifferentBatch)
            {
                thisUnitBatchForHelp = this.GetComponentInChildren<AIController>().batchIdForHelp;

            }
            if (bomberActor.GetComponentInChildren<AIController>() != null
            	&& bomberActor.GetComponentInChildren<AIController>().canGoForHelp
            	&&
                bomberActor.GetComponentInChildren<AIController>().batchId == thisUnitBatchForHelp
                )
            {
                Debug.Log(bomberActor.name);
                Vector3 playerPosition = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).transform.position;

                bomberActor.GetComponent<NavMeshAgent>().SetDestination(playerPosition);

            }


        }


        GameObject[] allAiTanks = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);

        foreach (GameObject tankActor in allAiTanks)
        {
            int thisUnitBatchForHelp = this.GetComponentInChildren<AIController>().batchId;

            if (this.GetComponentInChildren<AIController>().helperIsDifferentBatch)
            {
                thisUnitBatchForHelp = this.GetComponentInChildren<AIController>().batchIdForHelp;

            }
            if (tankActor.GetComponentInChildren<AIController>().canGoForHelp&&
                tankActor.GetComponentInChildren<AIController>().batchId == thisUnitBatchForHelp
                )
            {
                Debug.Log(tankActor.name);
                Vector3 playerPosition = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).transform.position;

                tankActor.GetComponent<NavMeshAgent>().SetDestination(playerPosition);

            }


        }
        GameObject[] allAiSams = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_SAM);

        foreach (GameObject samActor in allAiSams)
        {
            int thisUnitBatchForHelp = this.GetComponentInChildren<AIController>().batchId;

            if (this.GetComponentInChildren<AIController>().helperIsDifferentBatch)
            {
                thisUnitBatchForHelp = this.GetComponentInChildren<AIController>().batchIdForHelp;

            }
            if (samActor.GetComponentInChildren<AIController>().canGoForHelp
                &&
                samActor.GetComponentInChildren<AIController>().batchId == thisUnitBatchForHelp
                )
            {
                Debug.Log(samActor.name);
                Vector3 playerPosition = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).transform.position;

                samActor.GetComponent<NavMeshAgent>().SetDestination(playerPosition);

            }


        }
    }

    IEnumerator showExplosion()
    {
        yield return new WaitForSeconds(2f);
        Object.Instantiate(explosionParticle, transform.position, transform.rotation);

        yield return new WaitForSeconds(0.1f);
        Object.Instantiate(explosionParticle, transform.position, transform.rotation);

        yield return new WaitForSeconds(0.1f);
        Object.Instantiate(explosionParticle, transform.position, transform.rotation);

    }
    void DelayedDestroy()
    {
        if (!this.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            Constants.currentCash += killCashValue;
			Constants.currentCoin+=killGoldValue;
			EffectsManager.GetInstance().AnimateBlast(this.gameObject);
			
        }
		else
		{
			this.rigidbody.isKinematic=true;
			
			LeanTween.rotateLocal(this.gameObject, new Vector3(-19.60388f, this.transform.localRotation.eulerAngles.y, this.transform.localRotation.eulerAngles.z), 4.5f);
			LeanTween.moveLocalY(this.gameObject, -2.0226f, 4.9f).setEase(LeanTweenType.easeInQuart);
		}

        this.onDeath();
        Destroy(HealthBarSlider);
		if (this.CompareTag(Constants.TANK3D_TAG_ENEMY))
            {


                  

                    Destroy(this.transform.FindChild("AIController").gameObject);


                    Destroy(this.GetComponent<NavMeshAgent>());
				if(WWIIBossAirControl.GetInstance())
				    WWIIBossAirControl.GetInstance().StopAllCoroutines();
				LeanTween.rotateLocal(this.gameObject, new Vector3(-19.60388f, -101.5644f, 3.92744f), 4.5f);
				LeanTween.moveLocalY(this.gameObject, -3.4f, 4.9f).setEase(LeanTweenType.easeInQuart);
        }

        if (this.CompareTag(Constants.TANK3D_TAG_AIRATTACK))
            {
               
				this.gameObject.tag="Untagged";
                GameObject.FindObjectOfType<TurretAimScript>().UpdateList();

			LeanTween.rotateY(this.gameObject, 2080.0f, 4.0f);
			LeanTween.moveY(this.gameObject, -10.0f, 3.0f);

			StartCoroutine("showExplosion");
			Destroy(this.gameObject, 2.3f);


            }
        if (this.CompareTag(Constants.TANK3D_TAG_SAM))
        {
                    Destroy(this.transform.FindChild("AIController").gameObject);


                    Destroy(this.GetComponent<NavMeshAgent>());

					LeanTween.rotateLocal(this.gameObject, new Vector3(-19.60388f, -101.5644f, 3.92744f), 4.5f);
					LeanTween.moveLocalY(this.gameObject, -2.0226f, 4.9f).setEase(LeanTweenType.easeInQuart);



        }

        foreach (Renderer r in toBlackenOnDeath)
        {
            for (int i = 0; i < r.materials.Length; i++)
            {
                r.materials[i].color = deadColor;
            }

        }
		
		this.tag="Untagged";

        //Code to disable tank physics, turrets etc. and disable all FX that are attached to the dead tank
		TankController tankController=this.GetComponent<TankController>();

        if (tankController != null)
        {

            this.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			if(tankController.shipTurrets != null)
			{
				for(int i=0;i<tankController.shipTurrets.Length;i++)
				{
					this.GetComponent<TankController>().shipTurrets[i].collider.enabled=false;
				}
			}

			
            ParticleSystem[] fxs = this.GetComponentsInChildren<ParticleSystem>();
            foreach(ParticleSystem fx in fxs)
            {
                fx.gameObject.SetActive(false);
            }
            RocketController[] missileSystems = this.GetComponentsInChildren<RocketController>();
            foreach (RocketController missileSystem in missileSystems)
            {
                missileSystem.gameObject.SetActive(false);
            }

			foreach(GameObject go in ObjectsToDisable)
			{
				go.SetActive(false);
			}
			
		
       
        }
			int forceXMin = -10;
			int forceXMax = 10;
			int forceZMin = -10;
			int forceZMax = 10;


        if (gun != null)
        {
            if (gun.GetComponent<Rigidbody>() == null)
            {
                gun.AddComponent<Rigidbody>();
				Physics.IgnoreCollision(gun.AddComponent<BoxCollider>(), transform.collider);
				forceVectorGun.Set(Random.Range(forceXMin, forceXMax), forceVectorGun.y, Random.Range(forceZMin, forceZMax));
                gun.rigidbody.AddForce(forceVectorGun, ForceMode.Impulse);
            }
        }

        if (turret != null)
        {
            if (turret.GetComponent<Rigidbody>() == null)
            {
                turret.AddComponent<Rigidbody>();
				Physics.IgnoreCollision(turret.AddComponent<BoxCollider>(), transform.collider);
				forceVectorTurret.Set(Random.Range(forceXMin, forceXMax), forceVectorTurret.y, Random.Range(forceZMin, forceZMax));
	            turret.rigidbody.AddForce(forceVectorTurret, ForceMode.Impulse);
            }
        }
		
		StartCoroutine(DestroyAfterTime());

    }

	IEnumerator DestroyAfterTime()
	{
		yield return new WaitForSeconds(this.TimeToReclaim);
		Destroy(this.gameObject);
	}
}
