/*
 * Building that shows its stored name and description directly, with a fixed category text about
 * reducing unrest.
 */
using UnityEngine;

public class PoleEntity : BuildingEntity
{

	public override string GetEntityDesc ()
	{
		return entityDesc;
	}

	public override string GetEntityName ()
	{
		return entityName;
	}

	public override string GetCategoryText ()
    {
		return "This Propaganda Pole reduced unrest by 50% once.";
	}


}
