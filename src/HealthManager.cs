/*
 * Keeps a health fraction from 0 to 1 that refills over maxSecToRefillHealth seconds (6000 by
 * default) as Update advances secondsPlayed. Outside code sets the values through SetHealthValues
 * and reduces them through DeductHealth. The static wrappers all call the instance kept in Start.
 * The shown code never persists health, unlike time away on resume.
 */
using UnityEngine;

public class HealthManager : MonoBehaviour {
    private static float healthValue;
    private static float healthValuePreviousSession;
    private float secondsPlayed;
    public float maxSecToRefillHealth = 6000;
    public float maxHealth = 100;
    private bool isReady;
    public static float HealthValue {
        get {
            // This is the only accessor that guards against a missing instance; it returns 0
            // before Start has run.
            if (instance != null)
            {
                return healthValue * instance.maxHealth;
            }
            else
            {
              
                return 0;
            }
        } 
    }
    public static float HealthValueMax { get { return instance.maxHealth; } }
    public static float HealthPercentage { get { return healthValue; } }
    public static float RemainingSeconds { get { return (1 - healthValue) * instance.maxSecToRefillHealth; } }
    private static HealthManager instance = null;
    bool waitingForSync = true;
    // Use this for initialization
    void Awake()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            print("Hook for android");
        }
       
    }

    void Start()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);  
    }

    // Update is called once per frame
    void Update()
    {
        secondsPlayed += Time.deltaTime;
        // Clamping keeps the fraction from going above 1.
        if (secondsPlayed > maxSecToRefillHealth)
        {
            secondsPlayed = maxSecToRefillHealth;
        }

        healthValue = secondsPlayed / maxSecToRefillHealth;
    }

    void FillHealthLocal()
    {
        secondsPlayed = maxSecToRefillHealth;
        healthValue = secondsPlayed / maxSecToRefillHealth;
    }

    void SetHealthLocal(float curH, float maxH, float timeToFillOne)
    {
        // For example, curH 50, maxH 100 and 60 s per unit give 3000 of 6000 s, or 0.5.
        secondsPlayed = curH * timeToFillOne;
        maxHealth = maxH;
        maxSecToRefillHealth = maxH * timeToFillOne;
        healthValue = secondsPlayed / maxSecToRefillHealth;
        isReady = true;

        // Any value from 0.99 up counts as full and clears waitingForSync, which the shown code
        // never sets back to true.
        if (healthValue >= 0.99f)
        {
            waitingForSync = false;
        }
    }

    void SetHealthLocal(float curH)
    {
        // Uses the current seconds per unit, 6000 / 100 = 60, so curH 30 gives 1800 s, or 0.3.
        secondsPlayed = curH * (maxSecToRefillHealth / maxHealth);
        healthValue = secondsPlayed / maxSecToRefillHealth; 
        isReady = true;
         if (healthValue >= 0.99f)
         {
             waitingForSync = false;
        }
    }

    public static void FillHealth()
    {
        instance.FillHealthLocal();
    }

    public static void SetHealthValues(float curH, float maxH, float timeToFillOne)
    {
        instance.SetHealthLocal(curH, maxH, timeToFillOne);
    }

    public static void SetHealthValues(float curH)
    {
        instance.SetHealthLocal(curH);
    }



    /// <summary>
    /// Returns true only when the deduction empties health; secondsPlayed is kept in step on both
    /// paths so that Update does not put the health back.
    /// </summary>
    bool DeductHealthLocal(float val)
    {
        // val is in health units, for example 25 of 100 takes 0.5 down to 0.25, and secondsPlayed
        // becomes 1500.
        healthValue -= val / maxHealth;
        if (healthValue < 0)
        {
            healthValue = 0;
            secondsPlayed = 0;
            return true;
        }

       secondsPlayed = maxSecToRefillHealth * healthValue;

       return false;
    }

    public static bool DeductHealth(float val)
    {
        return instance.DeductHealthLocal(val);
    }
}
