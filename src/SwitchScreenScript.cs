/*
 * Loading-screen script: it marks the current scene as LOADING and starts an asynchronous load of
 * the scene named in the static Target. While the load runs, it cycles the label through one to
 * three dots, one step per second.
 */
using UnityEngine;
using System.Collections;

public class SwitchScreenScript : MonoBehaviour {
	public static string Target = "Menu"; 

	public TextMesh loading;
	// Use this for initialization
	void Start () { 
		Constants.Current_Scene = Constants.Android_Scene.LOADING;
		Application.LoadLevelAsync (Target);
		StartCoroutine (LoadingAnim ());
	}

	IEnumerator LoadingAnim () {
		while (true)
		{
			loading.text = "Loading.";
			yield return new WaitForSeconds (1);
			loading.text = "Loading..";
			yield return new WaitForSeconds (1);
			loading.text = "Loading...";
			yield return new WaitForSeconds (1);
		}

	}
}
