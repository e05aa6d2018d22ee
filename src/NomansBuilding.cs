/*
 * A building that can't be travelled to and is skipped once its combat encounter is complete.
 */
using UnityEngine;

public class NomansBuilding : BuildingEntity
{

	public override bool IgnoreOnceCompleted ()
	{
		if (IsCombatEncounterComplete ()) {
			return true;
		}

		return false;
	}

	public override void CompleteCombatEncounter ()
	{
		// Read before saving so the check reflects the state from before this completion.
		bool wasActiveBuilding = GetBuildingManager ().IsActiveBuildingCombatEncounter ();

		GetSaveManager ().SaveData ("Entity" + entityID + "CombatUnlocked", 1);
		UpdateEntity ();

		if (wasActiveBuilding) {
			GetBuildingManager ().MoveToNextBuilding ();
		}
	}

	public override bool IsBuildingTravellable ()
	{
		return false;
	}

}
