/*
 * Upgrade panel for the active building that fills its upgrade name, description, level and
 * formatted cost.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildingUpgradePanel : BuildingPanel 
{
	public Text upgradeText;

	#region Update Panel
	public override void UpdatePanel ()
	{
		BuildingEntity entity = GetActiveBuilding ();

		// Level 0 means the building is not yet upgraded, so the label reads "Revolutionize"
		// instead of "Upgrade".
		if (entity.GetLevel () == 0) 
		{
			upgradeText.text = "Revolutionize";
		}
		else
		{
			upgradeText.text = "Upgrade";
		}

		UpdateTextField (entityName, entity.GetUpgradeName());
		UpdateTextField (entityDesc, entity.GetUpgradeDesc());
		UpdateTextField (entityLevel, entity.GetLevelText());
		UpdateTextField (entityCost, ConvertNumberToNiceNumber(entity.GetCostAmount()));
	}
	#endregion
}
