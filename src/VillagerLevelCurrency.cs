/*
 * A currency whose amount is the building manager's total villager levels, read fresh on every
 * call instead of being stored.
 */
using UnityEngine;

public class VillagerLevelCurrency : Currency
{
    public override double GetCurrencyAmount()
    {
        return GetBuildingManager().GetVillagerTotalLevels();
    }
}
