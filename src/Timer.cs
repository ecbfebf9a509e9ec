/*
 * Measures elapsed time between startTime and stopTime and returns it rounded to whole seconds;
 * Start must run first to create the stopwatch.
 */
using UnityEngine;
using System.Diagnostics;
using System;

public class Timer : MonoBehaviour
{
	
	Stopwatch stopwatch;
	double seconds;
	string time;
	
	void Start ()
	{
		stopwatch = new Stopwatch ();
	}
	
	public void startTime ()
	{
		stopwatch.Reset ();
		stopwatch.Start ();
	}
	
	public float stopTime ()
	{
		stopwatch.Stop ();

		time = stopwatch.Elapsed.ToString ();
		seconds = TimeSpan.Parse (time).TotalSeconds;
		
		print ("******Time-Elapsed::::" + seconds);
		return Mathf.Round((float)seconds);
	}
	
}
