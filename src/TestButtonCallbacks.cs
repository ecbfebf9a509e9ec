/*
 * Test buttons that grant 100 cash or gold, or 500 XP, through ServerPreference and refresh the
 * main menu's display.
 */
using UnityEngine;

public class TestButtonCallbacks : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void AddCash(){
		ServerPreference.AddCash(100);
		FindObjectOfType<MainMenu>().reloadCash();
	}

	public void AddGold(){
		ServerPreference.AddGold(100);
		FindObjectOfType<MainMenu>().reloadCash();
	}
	
	public void AddLevel(){
	}

	public void AddXP(){
		int prevLevel = PreferenceManager.getXP_LEVEL();
		int current=1;
		int max=1;
		Constants.CachedServerData_GangBO.experiencePoints=ServerPreference.GetXP();
		ServerPreference.AddXP(500);
		Constants.CachedServerData_GangBO.experiencePoints=ServerPreference.GetXP();

		int newLevel = PreferenceManager.getXP_LEVEL();
		int levelNumber = PreferenceManager.getXP_LEVEL(ref current,ref max);
		FindObjectOfType<MainMenu>().levelNumber.text = levelNumber.ToString();
		// The level bar's x scale is current over max, so 250 of 1000 gives 0.25.
		FindObjectOfType<MainMenu>().levelBar.localScale = new Vector3((float)current/(float)max,1,1);

		// The level-up popup shows only when the level read after adding XP differs from the one
		// read before.
		if(prevLevel != newLevel){
			FindObjectOfType<MainMenu>().ShowLevelUpPublic(levelNumber);
		}
	}
}
