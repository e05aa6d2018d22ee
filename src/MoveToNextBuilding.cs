/*
 * On arrival it advances the building manager to the next building; it is skipped once completed.
 */
using UnityEngine;

public class MoveToNextBuilding : BuildingEntity
{

	public override void ActionsOnArrival ()
	{
		GetBuildingManager ().MoveToNextBuilding ();
	}

	public override bool IgnoreOnceCompleted ()
	{
		return true;
	}

}
