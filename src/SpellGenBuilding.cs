/*
 * A building that offers a choice among its spellEntities once revolutionized; at level 0 it
 * produces nothing. At max level its upgrade text turns to choosing a spell. A reset also resets
 * every spell it offers, and CalculateTotalMaxed counts how many of them are at max level.
 */
using UnityEngine;

public class SpellGenBuilding : DecisionBuildingEntity
{
    public SpellEntity[] spellEntities;

    public override bool IsQuestable()
    {
        return true;
    }

    public override GameEntity[] GetChoiceEntities()
    {
        // SpellEntity is a GameEntity, so the spell array serves directly as the choice list.
        return spellEntities;
    }

    public override string GetChoiceName()
    {
        return "Choose?";
    }


    public override string GetUpgradeDesc()
    {
        // At max level the upgrade action becomes the spell choice and no longer raises the level.
        if (IsEntityMaxLevel())
        {
            return "Choose a spell. You can only learn one...";
        }
        return "Revolutionize this building to unlock a choice of a new spell.";
    }
    public override string GetUpgradeName()
    {
        if (IsEntityMaxLevel())
        {
            return "Choose a Spell?";
        }
        return base.GetUpgradeName();
    }

    public override string GetCategoryText()
    {
        // The text depends on the level first, then on whether a choice has been made.
        if(GetLevel() == 0)
        {
            return "This building has not been revolutionized. It produces nothing.";
        }
        if (MadeChoice())
        {
            return "This is a spell generating building. You can upgrade a spell here.";
        }
        return "This is a spell generating building. You can select a spell here.";
    }

    public override void ResetEntity()
    {
        base.ResetEntity();
        // Each offered spell is reset along with the building.
        for (int i = 0; i < spellEntities.Length; i++)
        {
            spellEntities[i].ResetEntity();
        }
    }

    public override void OnChoiceTutorialTrigger()
    {
        ShowTutorial("Spell");
    }

    public int CalculateTotalMaxed()
    {
        int maxed = 0;
        // Example: three spells with one at max level returns 1.
        for (int i = 0; i < spellEntities.Length; i++)
        {
            if (spellEntities[i].IsEntityMaxLevel())
            {
                maxed++;
            }
        }
        return maxed;
    }
}
