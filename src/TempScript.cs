/*
 * Creates an AsLevelManager with argument 50 and runs an empty loop over its enemy count.
 */
using UnityEngine;

public class TempScript : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
		AsLevelManager manager = new AsLevelManager(50);
			for(int i = 1; i < manager.getTotalEnemies(); i++)
		{
		}
	}
}
