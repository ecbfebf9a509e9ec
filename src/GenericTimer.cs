/*
 * Runs a named timer that fills from 0 to 1 over maxSecToCompleteTimer seconds. Its value is
 * handed to PreferenceManager under its id on pause and on quit. On resume it is read back, and
 * the time since the game close time is added. Only on Android does Awake run the resume path.
 * Each instance survives scene loads and keeps its own state.
 */
using UnityEngine;
using System;

public class GenericTimer : MonoBehaviour
{
    private float timerValue;
    private float timerValuePreviousSession;
    private float secondsPlayed;
    public float maxSecToCompleteTimer = 600;
    public float maxTimerValue = 100;
    /// <summary>
    /// Instances left with the default id all use the same key, "null".
    /// </summary>
    public string id = "null";
    public string ID { get { return id; } set { id = value;  } }
    public float TimerValue { get { return timerValue * maxTimerValue; } }
    public float TimerValueMax { get { return maxTimerValue; } }
    public float TimerPercentage { get { return timerValue; } }
    public float RemainingSeconds { get { return (1 - timerValue) * maxSecToCompleteTimer; } }
    // Use this for initialization
    void Awake()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            print("Hook for android");
            OnApplicationPause(false);
        }
       
    }

    void Start()
    { 
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        secondsPlayed += Time.deltaTime;
        if (secondsPlayed > maxSecToCompleteTimer)
        {
            secondsPlayed = maxSecToCompleteTimer;
        }

        timerValue = secondsPlayed / maxSecToCompleteTimer;
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            PreferenceManager.setGenericTimerValue(id, timerValue);
        }
        else
        {
            print("OnApplicationResume");

            timerValuePreviousSession = PreferenceManager.getGenericTimerValue(id);
            secondsPlayed = maxSecToCompleteTimer * timerValuePreviousSession;
            // This class never writes the close time; the elapsed time depends on whatever close
            // time PreferenceManager returns.
            DateTime gameCloseTime = PreferenceManager.getGameCloseTime();

            if (gameCloseTime != DateTime.MinValue)
            {
                // For example, 0.25 of 600 s plus 60 s away gives 210 s, or 0.35.
                secondsPlayed += (float)(DateTime.Now - gameCloseTime).TotalSeconds;
            }

            if (secondsPlayed > maxSecToCompleteTimer)
            {
                secondsPlayed = maxSecToCompleteTimer;
            }

            timerValue = secondsPlayed / maxSecToCompleteTimer;
        }

    }


    void FillTimerLocal()
    {
        // Completes the timer at once and stores the value of 1.
        secondsPlayed = maxSecToCompleteTimer;
        timerValue = secondsPlayed / maxSecToCompleteTimer;
        PreferenceManager.setGenericTimerValue(id, timerValue);
    }

    public void FillTimer()
    {
        FillTimerLocal();
    }

    void OnApplicationQuit()
    {
        PreferenceManager.setGenericTimerValue(id, timerValue);
    }

}
