/*
 * Behaviour switches on max level. Below max, the core button opens an upgrade confirmation and
 * the base upgrade texts apply. At max, it opens DragonUI, shows the choice panel and uses the den
 * texts instead. The building counts as questable, and its completion check is the level check.
 */
using UnityEngine;

/// <summary>
/// - Ok button is used to travel in or start an upgrade
/// - Spell button opens DragonUI
/// </summary>
public class DragonBuilding : BuildingEntity 
{
    public override void PressCoreButton()
    {
        if(IsEntityMaxLevel())
        {
            GetUIManager().ShowDragonUI();
        }
        else
        {
            GetUIManager().ShowConfirmMessage(GetActiveBuilding(), ConfirmUIID.UpgradeEntity);
        }
    }

    public override bool ShowChoicePanel()
    {
        if (IsEntityMaxLevel())
        {
            return true;
        }
        return false;
    }

    public override string GetUpgradeDesc()
    {
        if (IsEntityMaxLevel())
        {
            return "Better approach with caution.";
        }
        return base.GetUpgradeDesc();
    }

    public override string GetUpgradeName()
    {
        if (IsEntityMaxLevel())
        {
            return "Enter Dragon's Den?";
        }
        return base.GetUpgradeName();
    }

	public override bool IsQuestable()
	{
		return true;
	}

    public override bool OtherBuildingCompletedChecks()
    {
        return DoesBuildingPassLevelChecks();
    }
}
