/*
 * Forwards calls to each attribute filler bar: Start loads their values, and updateFillerScales
 * refreshes them, either as they are or for a given tank.
 */
using UnityEngine;

public class StatsPanel : MonoBehaviour {

	// Use this for initialization
	public TankUpgradesFillerBar[] attributeStatsFiller; //Stores stats filler of attribute: Stability, Damage...
	
	void Start () {
		foreach(var bar in attributeStatsFiller)
			bar.loadValues();
	}
	
	public void updateFillerScales () {
		foreach(var bar in attributeStatsFiller)
			bar.updateBar();
	}
	public void updateFillerScales (int selectedTank) {
		foreach(var bar in attributeStatsFiller)
			bar.updateBar(selectedTank);
	}
	public void upgradeAttributeSelectionChanged(STATCONSTANTS.TANK_UPGRADES selectedAttribute) {
	}
}
