using UnityEngine;

public class EnergyBar : FillerBar {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnEnable(){
		EnergyManager.onEnergyUpdate += updateBar;

		//fix for the problem in game
		updateBar(EnergyManager.EnergyValue);
	}
	void OnDisable(){
		EnergyManager.onEnergyUpdate -= updateBar;
	}

}
