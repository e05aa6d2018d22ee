/*
 * Resets each building that has a linked combat encounter, sets the reward building back to Idle,
 * then starts a new encounter.
 */
using UnityEngine;

public class Wasteland : City
{
    public void ResetWasteland()
    {
        for (int i = 0; i < buildings.Length; i++)
        {
            if (buildings[i].GetLinkedCombatEncounter() != null)
            {
                buildings[i].ResetCombatEncounter();
            }
        }
        GetBuildingManager().GetWastelandRewardBuilding().SetLevel((int)WastelandState.Idle);
        GetCombatManager().StartNewCombatEncounter();
    }
}
