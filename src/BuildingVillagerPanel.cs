/*
 * Panel for the villager attached to the active building. It shows the villager's name, icon and
 * level, and while not maxed, the upgrade text and cost with an active button. A maxed villager
 * disables the button and shows fixed "x100" and "Maxed" text. The progress bar uses the
 * villager's cost as its target.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildingVillagerPanel : BuildingPanel 
{
	public Button mainButton;

	#region Main Button
	public override void PressButton ()
	{
		GetBuildingManager ().PressVillagerButton ();

		UpdatePanel ();
	}	
	#endregion

	public override void UpdateProgressBar (double value, bool maxed)
	{
		BuildingEntity entity = GetActiveBuilding ();
		
		Villager villager = entity.GetVillager ();
		
		if (villager != null) 
		{
			// A maxed villager passes current gold as the target so the bar reads full, and maxed
			// = true stops the pulse. Otherwise the target is the villager's cost. A null villager
			// passes the caller's values through.
			if(villager.IsMaxLevel())
			{
				value = GetCurrencyManager().GetGold().GetCurrencyAmount();
				maxed = true;
			}
			else
			{
				value = villager.GetVillagerCost();
				maxed = false;
			}
		}

		base.UpdateProgressBar (value, maxed);
	}

	#region Update Panel
	public override void UpdatePanel ()
	{
		BuildingEntity entity = GetActiveBuilding ();
		
		Villager villager = entity.GetVillager ();
		
		if (villager != null) 
		{
			UpdateTextField(entityName, villager.GetVillagerName());
			UpdateIcon(entityIcon, villager.GetVillagerIcon());

			if(!villager.IsMaxLevel())
			{
				UpdateTextField(entityLevel, villager.GetVillagerLevelText());
				UpdateTextField(entityDesc, villager.GetVillagerUpgradeText());
				UpdateTextField(entityCost, ConvertNumberToNiceNumber(villager.GetVillagerCost()));

				mainButton.interactable = true;
			}
			else
			{
				mainButton.interactable = false;

				UpdateTextField(entityLevel, villager.GetVillagerLevelText());
				UpdateTextField(entityDesc, "x100");
				UpdateTextField(entityCost, "Maxed");
			}
		}
	}
	#endregion
}
