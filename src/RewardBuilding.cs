/*
 * A building whose cost is taken from its linked purchase entity. It offers the choice panel only
 * while locked and never offers the upgrade panel.
 */
using UnityEngine;

public class RewardBuilding : BuildingEntity
{
    public override double GetCostAmount()
    {
        return GetLinkedEntityToPurchase().GetCostAmount();
    }

    public override ResourceID GetCostType()
    {
        return GetLinkedEntityToPurchase().GetCostType();
    }

    public override bool ShowChoicePanel()
    {
        if (IsUnlocked())
        {
            return false;
        }

        return true;
    }

    public override bool ShowBuildingUpgradePanel()
    {
        return false;
    }
}
