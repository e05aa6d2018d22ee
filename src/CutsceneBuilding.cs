/*
 * A building that can't be travelled to and is ignored once completed.
 */
using UnityEngine;

public class CutsceneBuilding : BuildingEntity 
{
	public override bool IsBuildingTravellable()
	{
		return false;
	}
	public override bool IgnoreOnceCompleted()
	{
		return true;
	}
}
