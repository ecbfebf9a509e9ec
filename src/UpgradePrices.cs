/*
 * Holds inspector-filled price tables for four gun upgrades, each in cash and gold, indexed by
 * upgrade level. Each getter returns the element at that index, so level 0 is the first price. A
 * level outside an array throws IndexOutOfRangeException.
 */
using UnityEngine;

public class UpgradePrices : MonoBehaviour
{
	public int[] GunDamageCashCost;
    public int[] GunDamageGoldCost;
	public int[] GunStabilityCashCost;
    public int[] GunStabilityGoldCost;
	public int[] GunZoomCashCost;
    public int[] GunZoomGoldCost; 
	public int[] GunClipSizeCashCost;
    public int[] GunClipSizeGoldCost;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public int GetDamageCost(int level)
	{
		return GunDamageCashCost[level];
	}
	public int GetStabilityCost(int level)
	{
		return GunStabilityCashCost[level];
	}
	public int GetZoomCost(int level)
	{
		return GunZoomCashCost[level];
	}
	public int GetClipSizeCost(int level)
	{
		return GunClipSizeCashCost[level];
	}

	public int GetDamageCostGold(int level)
	{
		return GunDamageGoldCost[level];
	}
	public int GetStabilityCostGold(int level)
	{
		return GunStabilityGoldCost[level];
	}
	public int GetZoomCostGold(int level)
	{
		return GunZoomGoldCost[level];
	}
	public int GetClipSizeCostGold(int level)
	{
		return GunClipSizeGoldCost[level];
	}	
}
