/*
 * Decision building that offers its research entities as perk choices under "Choose Perk!"; it
 * shows no linked research panel and can't be travelled to.
 */
using UnityEngine;

public class PerkBuilding : DecisionBuildingEntity
{

    public ResearchEntity[] researchEntities;

    public override GameEntity[] GetChoiceEntities()
    {
        return researchEntities;
    }

	public override bool ShowLinkedResearchPanel (int number)
	{
		return false;
	}

	public override bool IsBuildingTravellable ()
	{
		return false;
	}

	public override string GetChoiceName ()
	{
		return "Choose Perk!";
	}
	

}
