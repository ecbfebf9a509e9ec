/*
 * Fills a FillerBar for one tank upgrade attribute, using the per-tank min and max from
 * STATCONSTANTS. The indexed updateBar also sizes a second bar that previews the value one step
 * ahead. A step is one ninth of the range, which splits the range into nine steps. Both updateBar
 * methods are declared with new, so calls made through a FillerBar reference reach the base
 * versions instead.
 */
using UnityEngine;

public class TankUpgradesFillerBar : FillerBar
{
    public STATCONSTANTS.TANK_UPGRADES  attribute;
    private int selectedGun;
    public GameObject UpgradeNextValueBar;
    /// <summary>
    /// Set only by the indexed loadValues; the parameterless one leaves its previous value.
    /// </summary>
    float stepCount;

    void Awake()
    {
        loadValues();
    }

    void Update()
    {
    }

    public new void updateBar()
    {
        loadValues();
        // BARREL is the only attribute that passes true to the base updateBar, in both overloads.
        if (attribute == STATCONSTANTS.TANK_UPGRADES.BARREL)
        {
            base.updateBar(true);
        }
        else
        {
            base.updateBar();
        }
    }

    public new void updateBar(int selectedTank)
    {
        loadValues(selectedTank);
        if (attribute == STATCONSTANTS.TANK_UPGRADES.BARREL)
        {
            base.updateBar(true);
            if (UpgradeNextValueBar != null)
            {
                // BARREL previews one step down and fills from the other side, for example min 10,
                // max 100, step 10 and value 60 give 40 / 90 = 0.444, so the x scale is 0.556.
                float barValue = (value - stepCount - min) / (max - min);
                if (barValue > 1.0f)
                {
                    barValue = 1;
                }
                // Clamping to 0..1 keeps the preview inside the bar at either end.
                if (barValue < 0)
                {
                    barValue = 0;
                }
                // Y and z are copied from this bar's own scale, not from the preview bar's.
                UpgradeNextValueBar.transform.localScale = new Vector3(1-barValue, transform.localScale.y, transform.localScale.z);
            }
        }
        else
        {
            base.updateBar();
            if (UpgradeNextValueBar != null)
            {
                // Other attributes preview one step up, for example value 40 gives (40 + 10 - 10)
                // / 90 = 0.444.
                float barValue = (value + stepCount - min) / (max - min);
                if (barValue > 1.0f)
                {
                    barValue = 1;
                }
                if (barValue < 0)
                {
                    barValue = 0;
                }
                UpgradeNextValueBar.transform.localScale = new Vector3(barValue, transform.localScale.y, transform.localScale.z);
            }
        }
    }


    public void loadValues(int selectedTank)
    {
        // Each attribute reads its own array pair and matching step: TURRET uses damage, BARREL
        // zoom, ARMOR stability and ENGINE clip size. Any other attribute leaves min, max and
        // stepCount unchanged.
        if (attribute == STATCONSTANTS.TANK_UPGRADES.TURRET)
        {
            min = STATCONSTANTS.GunMinDamage[selectedTank];
            max = STATCONSTANTS.GunMaxDamage[selectedTank];
            stepCount = StepCountDamage(selectedTank);
        }
        else if (attribute == STATCONSTANTS.TANK_UPGRADES.BARREL)
        {
            min = STATCONSTANTS.GunMinBarrel[selectedTank];
            max = STATCONSTANTS.GunMaxBarrel[selectedTank];
            stepCount = StepCountZoom(selectedTank);
        }
        else if (attribute == STATCONSTANTS.TANK_UPGRADES.ARMOR)
        {
            min = STATCONSTANTS.GunMinArmor[selectedTank];
            max = STATCONSTANTS.GunMaxArmor[selectedTank];
            stepCount = StepCountStability(selectedTank);
        }
        else if (attribute == STATCONSTANTS.TANK_UPGRADES.ENGINE)
        {
            min = STATCONSTANTS.GunMinEngine[selectedTank];
            max = STATCONSTANTS.GunMaxEngine[selectedTank];
            stepCount = StepCountClipSize(selectedTank);
        }
    }

    public void loadValues()
    {
        // The stored selection is one-based, so a stored 1 reads index 0.
        selectedGun = PreferenceManager.getSelectedGun() - 1;

        if (attribute == STATCONSTANTS.TANK_UPGRADES.TURRET)
        {
            min = STATCONSTANTS.GunMinDamage[selectedGun];
            max = STATCONSTANTS.GunMaxDamage[selectedGun];
        }
        else if (attribute == STATCONSTANTS.TANK_UPGRADES.ARMOR)
        {
            min = STATCONSTANTS.GunMinArmor[selectedGun];
            max = STATCONSTANTS.GunMaxArmor[selectedGun];
        }
        else if (attribute == STATCONSTANTS.TANK_UPGRADES.BARREL)
        {
            min = STATCONSTANTS.GunMinBarrel[selectedGun];
            max = STATCONSTANTS.GunMaxBarrel[selectedGun];
        }
        else if (attribute == STATCONSTANTS.TANK_UPGRADES.ENGINE)
        {
            min = STATCONSTANTS.GunMinEngine[selectedGun];
            max = STATCONSTANTS.GunMaxEngine[selectedGun];
        }
    }

    private float StepCountDamage(int index)
    {
        // The difference is cast to float before dividing, so the ninth is not truncated, for
        // example (100 - 10) / 9 = 10.
        return (float)(STATCONSTANTS.GunMaxDamage[index]- STATCONSTANTS.GunMinDamage[index])/9;
    }

    private float StepCountStability(int index)
    {
        return (STATCONSTANTS.GunMaxArmor[index] - STATCONSTANTS.GunMinArmor[index])/9f;
    }

    private float StepCountZoom(int index)
    {
        return (STATCONSTANTS.GunMaxBarrel[index] - STATCONSTANTS.GunMinBarrel[index])/9f;
    }

    private float StepCountClipSize(int index)
    {
        return (STATCONSTANTS.GunMaxEngine[index] - STATCONSTANTS.GunMinEngine[index])/9f;
    }
}
