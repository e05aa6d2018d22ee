/*
 * A building tied to exactly one combat unit. It reports that unit as its only linked entity,
 * passes each purchase amount on to it and resets it along with itself. After a purchase the UI
 * goes back to the current game entity view.
 */
using UnityEngine;

public class UnitGenBuilding : BuildingEntity
{
    public CombatEntity linkedCombatEntity;

    public override bool IsQuestable()
    {
        return true;
    }

    public override int GetNumberOfLinkedEntities()
    {
        return 1;
    }

    public override GameEntity GetLinkedEntity(int number)
    {
        // Any number below 1, negatives included, returns the unit; 1 and above return null.
        if (number < GetNumberOfLinkedEntities())
        {
            return linkedCombatEntity;
        }
        return null;
    }

    public override bool OtherBuildingCompletedChecks()
    {
        return DoesBuildingPassLevelChecks();
    }

    public override void PurchasedEntity(double amount)
    {
        base.PurchasedEntity(amount);
        // The same amount goes to the unit's PurchasedEntity after the building's own purchase
        // handling.
        GetLinkedEntity(0).PurchasedEntity(amount);
        GetUIManager().MoveToGameEntity();
    }

    public override string GetCategoryText()
    {
        if (GetLevel() == 0)
        {
            return "This building has not been revolutionized. It produces nothing.";
        }
        // Uses the linked unit's name, so linkedCombatEntity must be assigned.
        return "This is a unit generating building. It lets you build and level up " + linkedCombatEntity.GetEntityName() + ".";
    }

    public override string GetUpgradeDesc()
    {
            return "Upgrade this building to unlock a new type of combat unit.";
    }

    public override void ResetEntity()
    {
        linkedCombatEntity.ResetEntity();
        base.ResetEntity();
    }
}
