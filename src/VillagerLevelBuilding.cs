/*
 * A research building that hands its cost, cost type, description and purchase to its first linked
 * entity. Its cost string counts total villager levels against that cost, capped at the cost, so
 * 37 levels against a cost of 25 show as 25 out of 25.
 */
using UnityEngine;

public class VillagerLevelBuilding : ResearchBuilding
{
    public override string GetCostString()
    {
        int level = (int)(GetCurrencyManager().GetVillagerLevel().GetCurrencyAmount());
        if (level > GetCostAmount())
            level = (int)GetCostAmount();
        return level + "/" + ConvertNumberToNiceNumber(GetCostAmount());
    } 

    public override bool ShowLinkedResearchPanel(int number)
    {
        return false;
    }

    public override bool ShowChoicePanel()
    {
        return true;
    }

    public override string GetUpgradeDesc()
    {
        return GetLinkedEntity(0).GetEntityDesc();
    }
    public override string GetUpgradeName()
    {
        return "Claim Villager Bonus?";
    }

    public override void PressCoreButton()
    {
        GetLinkedEntity(0).PurchaseEntity();
    }


    public override double GetCostAmount()
    {
        return GetLinkedEntity(0).GetCostAmount();
    }

    public override ResourceID GetCostType()
    {
        return GetLinkedEntity(0).GetCostType();
    }

    public override bool IsQuestable()
    {
        return false;
    }


}
