using UnityEngine;

/// <summary>
/// Building that, once at maximum level, asks the player to pick one of its linked choice entities.
/// A pick counts as made when one of those entities has a level above 0, and the first such entity
/// is the chosen one. Subclasses must override GetChoiceEntities, because the base returns null and
/// the other members index it without a check. Until a choice exists, the core button opens the
/// choice UI; after that, it shows the upgrade confirmation.
/// </summary>
public class DecisionBuildingEntity : BuildingEntity
{
    public override bool ChoiceEntity()
    {
        return true;
    }

    public virtual GameEntity[] GetChoiceEntities()
    {
        return null;
    }

    public override int GetNumberOfLinkedEntities()
    {
        return GetChoiceEntities().Length;
    }

    public override bool MadeChoice()
    {
        // A choice exists only at max level, and only if LinkedEntitiesLevelZero reports false.
        if (IsEntityMaxLevel())
        {
            if (LinkedEntitiesLevelZero())
            {
                return false;
            }
            return true;
        }
        return false;
    }

    public override GameEntity GetChosenEntity()
    {
        // Returns the first choice entity with a level above 0, so at most one is expected to be
        // levelled.
        for (int i = 0; i < GetChoiceEntities().Length; i++)
        {
            if (GetChoiceEntities()[i].GetLevel() > 0)
            {
                return GetChoiceEntities()[i];
            }
        }
        return null;
    }

    public override GameEntity GetLinkedEntity(int number)
    {
        if (number < GetChoiceEntities().Length)
        {
            return GetChoiceEntities()[number];
        }
        return null;
    }

    public override bool OtherBuildingCompletedChecks()
    {
        return DoesBuildingPassLevelChecks();
    }

    public override bool ShowLinkedResearchPanel(int number)
    {
        // Shows the research panel only for the chosen slot. With choice 1 levelled, number 1
        // returns true and number 0 returns false.
        if(IsEntityMaxLevel() && MadeChoice() && GetChosenEntity() == GetLinkedEntity(number))
        {
            return true;
        }
        return false;
    }

    public override bool ShowChoicePanel()
    {
        if(IsEntityMaxLevel())
        {
            if (MadeChoice())
            {
                return false;
            }
            return true;
        }
        return false;
    }

    public virtual void OnChoiceTutorialTrigger()
    {
    }

    public override void PressCoreButton()
    {
        if (IsEntityMaxLevel())
        {
            // Checks the active building's choice; before any choice, the tutorial hook runs ahead
            // of opening the choice UI.
            if (!GetActiveBuilding().MadeChoice())
            {
                OnChoiceTutorialTrigger();
                GetUIManager().ShowChoiceUI();
            }
            else
            {
                GetUIManager().ShowConfirmMessage(GetActiveBuilding(), ConfirmUIID.UpgradeEntity);
            }
        }
        else
        {
            GetUIManager().ShowConfirmMessage(GetActiveBuilding(), ConfirmUIID.UpgradeEntity);
        }
    }
}
