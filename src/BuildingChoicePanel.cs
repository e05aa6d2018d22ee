/*
 * Choice-style building panel that shows an entity's upgrade name, description and cost. Free
 * entries hide the progress bar and cost icon, and the icon and text shift down to fill the gap.
 * The progress bar measures villager level or gold depending on the cost type. For villager-level
 * costs, the button is disabled once the linked research is maxed.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildingChoicePanel : BuildingPanel 
{
	public RectTransform iconTransform;
	public RectTransform textTransform;
	public Button mainButton;

	public override void UpdateProgressBar (double value, bool maxed)
	{
		if(progressBar != null)
		{
			// A villager-level cost is measured against the villager level currency; every other
			// cost type is measured against gold.
			if(GetActiveBuilding().GetCostType() == ResourceID.VillagerLevel)
			{
				progressBar.UpdateProgressBar(GetCurrencyManager().GetVillagerLevel().GetCurrencyAmount(), value);
			}
			else
			{
				progressBar.UpdateProgressBar(GetCurrencyManager().GetGold().GetCurrencyAmount(), value);
			}
		}
	}

	#region Update Panel
	public override void UpdatePanel ()
	{
		BuildingEntity entity = GetActiveBuilding ();

		UpdateTextField (entityName, entity.GetUpgradeName());
		UpdateTextField (entityDesc, entity.GetUpgradeDesc());
		entityIcon.sprite = entity.GetIconForChoiceBuildings ();

		// A cost above 0 shows the bar and icon with the icon and text at y 15. A zero cost hides
		// them and drops both to y -15.
		if(entity.GetCostAmount() > 0)
		{
			progressBar.gameObject.SetActive(true);
			costIcon.gameObject.SetActive(true);
			iconTransform.anchoredPosition = new Vector2(iconTransform.anchoredPosition.x, 15f);
			textTransform.anchoredPosition = new Vector2(textTransform.anchoredPosition.x, 15f);
		}
		else
		{
			progressBar.gameObject.SetActive(false);
			costIcon.gameObject.SetActive(false);
			iconTransform.anchoredPosition = new Vector2(iconTransform.anchoredPosition.x, -15f);
			textTransform.anchoredPosition = new Vector2(textTransform.anchoredPosition.x, -15f);
		}

		UpdateTextField (entityCost, entity.GetCostString ());
		UpdateIcon (costIcon, GetResourceIcon(entity.GetCostType()));

		if (GetActiveBuilding ().GetCostType () == ResourceID.VillagerLevel) 
		{
			// Assumes a villager-level cost comes from a ResearchBuilding component with at least
			// one linked research. The first linked research decides the button state, which is
			// disabled once that research is maxed.
			ResearchEntity researchEntity = entity.GetComponent<ResearchBuilding> ().linkedResearch [0];

			if(researchEntity.IsEntityMaxLevel())
			{
				mainButton.interactable = false;
			}
			else
			{
				mainButton.interactable = true;
			}

		} 
		else 
		{
			mainButton.interactable = true;
		}
	}
	#endregion
}
