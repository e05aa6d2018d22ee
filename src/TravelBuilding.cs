/*
 * Moves the player to another location in time: pressing the button starts the time-spiral effect
 * and, one second later, moves to moveLocation unless a revolution is under way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TravelBuilding : BuildingEntity
{
    public EntityID moveLocation;
    public ExtraLockRequirements choiceLockRequirement;

    public override void PressCoreButton()
    {
        GetUIManager().PlayTimeSpiral();
        StartCoroutine(MoveIEnumerator());
    }

    IEnumerator MoveIEnumerator()
    {
         // The one-second wait lets the spiral play before the move.
         yield return new WaitForSeconds(1);
        if(!InRevolution())
        {
            GetBuildingManager().MoveToBuilding(moveLocation, true, true);
        }
        // Unlockable buttons are rechecked even when the move was skipped.
        GetUIManager().coreUI.CheckUnlockableButtons();
    }

    public override bool ShowChoicePanel()
    {
        // With no requirement set, the choice panel always shows; otherwise it waits for the
        // requirement to unlock.
        if(choiceLockRequirement == null)
        {
            return true;
        }
        else
        {
            if(choiceLockRequirement.IsUnlocked())
            {
                return true;
            }
            return false;
        }
    }

    public override string GetUpgradeName()
    {
        return "Travel in time?";
    }

    public override string GetUpgradeDesc()
    {
        if(GetBuildingManager().InTimeWarp())
        {
            return "Return to your current time.";
        }
        return "Travel to the future.";
    }
}
