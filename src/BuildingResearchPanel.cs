/*
 * Panel for one entity linked to the active building, chosen by linkedResearchNumber. It shows
 * that entity's name, level, cost and icons, and fills the progress bar from prestige points or
 * gold depending on the cost type. A maxed entity hides the bar and cost icon and disables the
 * button. Pressing routes through the building manager with the same index.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildingResearchPanel : BuildingPanel 
{
	public int linkedResearchNumber;
	public Button activeButton;
	public Transform completed;

	#region Main Button
	public override void PressButton ()
	{
		GetBuildingManager ().PressLinkedEntityButton (linkedResearchNumber);

		UpdatePanel ();
	}	
	#endregion

	public override void UpdateProgressBar (double value, bool maxed)
	{
		BuildingEntity entity = GetActiveBuilding ();
		
		// A null linked entity leaves both the bar and the panel unchanged.
		GameEntity gameEntity = entity.GetLinkedEntity (linkedResearchNumber);
		
		if (gameEntity != null) 
		{
			// The passed value is replaced by the linked entity's own cost, so callers' targets do
			// not apply here.
			value = gameEntity.GetCostAmount();
			double currentAmount = 0;

			// A prestige-point cost is measured against prestige points; every other cost type is
			// measured against gold.
			if(gameEntity.GetCostType() == ResourceID.PrestigePoints)
			{
				currentAmount = GetCurrencyManager().GetPrestigePoints().GetCurrencyAmount();
			}
			else
			{
				currentAmount = GetCurrencyManager().GetGold().GetCurrencyAmount();
			}

			if (progressBar != null) 
			{
				progressBar.UpdateProgressBar(currentAmount, value);
			}

		}
	}

	#region Update Panel
	public override void UpdatePanel ()
	{
		BuildingEntity entity = GetActiveBuilding ();
		
		GameEntity gameEntity = entity.GetLinkedEntity (linkedResearchNumber);
		
		if (gameEntity != null) 
		{
			UpdateTextField(entityName, gameEntity.GetEntityName());
			UpdateTextField(entityDesc, gameEntity.entityDesc);
			UpdateTextField(entityLevel, gameEntity.GetLevelText());
			// Shows the raw cost amount through the number formatter, not the entity's cost
			// string.
			UpdateTextField(entityCost, ConvertNumberToNiceNumber(gameEntity.GetCostAmount()));
			UpdateIcon(entityIcon, gameEntity.GetEntityIcon());
			UpdateIcon(costIcon, GetResourceIcon(gameEntity.GetCostType()));
			
			if(gameEntity.IsEntityMaxLevel())
			{
				progressBar.gameObject.SetActive(false);
				activeButton.interactable = false;
				costIcon.gameObject.SetActive(false);
			}
			else
			{
				progressBar.gameObject.SetActive(true);
				activeButton.interactable = true;
				costIcon.gameObject.SetActive(true);
			}
		}
	}
	#endregion
}
