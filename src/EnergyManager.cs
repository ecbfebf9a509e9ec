/*
 * Tracks a refilling energy meter stored as a fraction from 0 to 1 of a full bar, which fills over
 * maxSecToRefillEnergy seconds. Update advances a seconds counter, turns it into the fraction and
 * sends the scaled value to onEnergyUpdate every frame. Pausing hands the fraction and a close
 * time to PreferenceManager. Resuming reads them back and adds the wall-clock time that passed
 * while away. The fraction lives in a static field, and the static wrappers go through the
 * instance set in Start, so they need Start to have run first.
 */
using UnityEngine;
using System;

public class EnergyManager : MonoBehaviour {
    /// <summary>
    /// Fraction from 0 to 1, with secondsPlayed as its time form; every writer sets both together,
    /// because Update rebuilds energyValue from secondsPlayed each frame.
    /// </summary>
    private static float energyValue;
    private static float fuelValuePreviousSession;
    private float secondsPlayed;
    public float maxSecToRefillEnergy = 600;
    public float maxEnergy = 100;
    public float energyPerLevel = 10;

    /// <summary>
    /// Scales the fraction to energy units, for example 0.5 with maxEnergy 100 gives 50.
    /// </summary>
    public static float EnergyValue { get { return energyValue * instance.maxEnergy; } }
    public static float TimeTillNextEnergy
    {
        get
        {
            // Part of the current energy unit already filled. Example: fraction 0.435, max 100,
            // 600 s gives 600 / 100 * (1 - 0.5) = 3 s.
            float diff = energyValue * instance.maxEnergy;
            diff -= (int)diff;
            return instance.maxSecToRefillEnergy / EnergyValueMax * (1 - diff);
        }
    }

    public static float EnergyValueMax { get { return instance.maxEnergy; } }
    public static float EnergyPercentage { get { return energyValue; } }
    /// <summary>
    /// Seconds until full, for example (1 - 0.25) * 600 = 450.
    /// </summary>
    public static float RemainingSeconds { get { return (1 - energyValue) * instance.maxSecToRefillEnergy; } }
    public static Action<float> onEnergyUpdate;
    private static EnergyManager instance = null;
    // Use this for initialization
    void Awake()
    {
        print("Hook for android");
        // Awake runs the resume path so the time spent away is counted before the first Update;
        // that path touches only this object's fields, not the static instance.
        OnApplicationPause(false);
     
    }

    void Start()
    {
        // The first instance to reach Start is kept and any later copy is destroyed, so the static
        // accessors always read the survivor.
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
        if (secondsPlayed > maxSecToRefillEnergy)
        {
            secondsPlayed = maxSecToRefillEnergy;
        }

        energyValue = secondsPlayed / maxSecToRefillEnergy;
        if (onEnergyUpdate != null)
        {
            onEnergyUpdate(EnergyValue);
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            PreferenceManager.setGameCloseTime();
            PreferenceManager.setEnergyValue(energyValue);
        }
        else
        {
            print("OnApplicationResume");

            // The stored fraction is turned back into seconds and the time since closing is added,
            // for example 0.5 of 600 s plus 120 s away gives 420 s, or 0.7.
            fuelValuePreviousSession = PreferenceManager.getEnergyValue();
            secondsPlayed = maxSecToRefillEnergy * fuelValuePreviousSession;
            DateTime gameCloseTime = PreferenceManager.getGameCloseTime();

            // DateTime.MinValue means no close time was read back, so no time away is added.
            if (gameCloseTime != DateTime.MinValue)
            {
                secondsPlayed += (float)(DateTime.Now - gameCloseTime).TotalSeconds;
            }

            if (secondsPlayed > maxSecToRefillEnergy)
            {
                secondsPlayed = maxSecToRefillEnergy;
            }

            energyValue = secondsPlayed / maxSecToRefillEnergy;
        }

    }


    void FillEnergyLocal()
    {
        secondsPlayed = maxSecToRefillEnergy;
        energyValue = secondsPlayed / maxSecToRefillEnergy;
        PreferenceManager.setEnergyValue(energyValue);
    }

    public static void FillEnergy()
    {
        instance.FillEnergyLocal();
    }

    public static void SetEnergyValues(float curE, float maxE, float timeToFillOne)
    {
        instance.SetEnergyLocal(curE, maxE, timeToFillOne);
    }

    public static void SetEnergyValues(float curE)
    {
        instance.SetEnergyLocal(curE);
    }


    void UseEnergyLocal()
    {
        // Converts the cost per level from energy units to a fraction, for example 10 / 100 = 0.1,
        // so 0.35 drops to 0.25 and secondsPlayed becomes 150 of 600.
        energyValue -= energyPerLevel / maxEnergy;
        if (energyValue < 0)
        {
            energyValue = 0;
        }

        secondsPlayed = maxSecToRefillEnergy * energyValue;
        PreferenceManager.setEnergyValue(energyValue);
    }

    void SetEnergyLocal(float curE, float maxE, float timeToFillOne)
    {
        // Each unit takes timeToFillOne seconds, for example curE 30, maxE 100 and 6 s give 180 of
        // 600 s, or 0.3; changing maxEnergy also rescales EnergyValue.
        secondsPlayed = curE * timeToFillOne;
        maxEnergy = maxE;
        maxSecToRefillEnergy = maxE * timeToFillOne;
        energyValue = secondsPlayed / maxSecToRefillEnergy;
        PreferenceManager.setEnergyValue(energyValue);
    }

    void SetEnergyLocal(float curE)
    {
        // Uses the current seconds per unit, 600 / 100 = 6, so curE 40 gives 240 s, or 0.4.
        secondsPlayed = curE * (maxSecToRefillEnergy / maxEnergy);
        energyValue = secondsPlayed / maxSecToRefillEnergy;
        PreferenceManager.setEnergyValue(energyValue);
    }

    public static void UseEnergy()
    {
        instance.UseEnergyLocal();
    }

    public static bool HasEnoughEnergyToPlay()
    {
        // The comparison is strict, so with energyPerLevel 10, exactly 10 energy returns false.
        return ((EnergyValue > instance.energyPerLevel) ? true : false);
    }


    void OnApplicationQuit()
    {
        PreferenceManager.setGameCloseTime();
        PreferenceManager.setEnergyValue(energyValue);
        // When the notification status is on, the time left until full goes to the handler found
        // by tag, in milliseconds, for example 450 s becomes 450000.
        if (PreferenceManager.getNotificationStatus())
        {
            GameObject.FindGameObjectWithTag("FuelServiceManager").GetComponent<FuelPushServiceHandler>().AppExit((int)(RemainingSeconds * 1000));
        }
    }

}
