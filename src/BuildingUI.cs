/*
 * Refreshes and arranges the building panels for the active building. UpdatePanel first updates
 * soldiers and currency. During a revolution it pulses only the revolution panel. Otherwise it
 * shows the info panel, plus each upgrade, choice, villager and research panel the building asks
 * for, and sets their horizontal positions from the combination shown. UpdateCurrency gives every
 * panel the active building's cost and shows each boost timer only while it is above zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildingUI : UIClass 
{
	public BuildingPanel[] allPanels;
	public BuildingPanel buildingInfoPanel;
	public BuildingPanel buildingUpgradePanel;
	public BuildingPanel choicePanel;
	public BuildingPanel villagerPanel;
	public BuildingPanel researchPanel1;
	public BuildingPanel researchPanel2;
	public MultiplLevelPanel multipleLevelPanel;

	public SoldierUpdater soldierUpdater;

	public BuildingPanel revolutionPanel;

	public Text goldBoost;
	public Text moraleBoost;

	/// <summary>
	/// After the normal shrink, each animator jumps straight to its PanelSmall state with Grow and
	/// ConstantPulse cleared, so no closing animation is seen.
	/// </summary>
	public void InstantHideAllPanels()
	{
		HideAllPanels();
		for(int i = 0; i < allPanels.Length; i++)
		{
			if(allPanels[i].animator != null) 
			{
				allPanels[i].animator.Play("PanelSmall");
				allPanels[i].animator.SetBool("Grow", false);
				allPanels[i].animator.SetBool("ConstantPulse", false);
			}
		}
	}

	public void HideAllPanels()
	{
		
		for(int i = 0; i < allPanels.Length; i++)
		{
			allPanels[i].Shrink();
		}
		
	}

	public void UpdateCurrency()
	{
		for(int i = 0; i < allPanels.Length; i++)
		{
			// Every panel gets the same active building cost for its progress bar.
			allPanels[i].UpdateProgressBar(GetActiveBuilding().GetCostAmount(), false);
		}

		// The cast drops fractions of a second, so 12.9 shows as 12, and a value below 1 hides the
		// label.
		int goldBoostTime = (int)GetCurrencyManager().GetFiftyPercentGoldBoost().GetCurrencyAmount();
		int moraleBoostTime = (int)GetCurrencyManager().GetFiftyPercentMoraleBoost().GetCurrencyAmount();
		goldBoost.text = ConvertIntToTime(goldBoostTime, true);
		moraleBoost.text = ConvertIntToTime(moraleBoostTime, true);

		if(goldBoostTime >0) 
		{
			goldBoost.gameObject.SetActive(true);
		}
		else
		{
			goldBoost.gameObject.SetActive(false);
		}

		if(moraleBoostTime >0) 
		{
			moraleBoost.gameObject.SetActive(true);
		}
		else
		{
			moraleBoost.gameObject.SetActive(false);
		}
	}

	public override void Initialize()
	{
		UpdatePanel();
	}

	public override void UpdatePanel()
	{
		BuildingEntity activeBuilding = GetActiveBuilding();
		UpdateSoldiers();
		UpdateCurrency();

		// Returns early, so the other panels are neither refreshed nor repositioned.
		if(InRevolution())
		{
			revolutionPanel.Pulse();
			return;
		}
		
		buildingInfoPanel.UpdatePanel();
		buildingInfoPanel.Pulse();

		bool upgradeShown = false;
		bool research1Shown = false;
		bool choiceShown = false;
		bool villagerShown = false;
		bool research2Shown = false;

		if(activeBuilding.ShowBuildingUpgradePanel())
		{
			buildingUpgradePanel.UpdatePanel();
			buildingUpgradePanel.Pulse();
			upgradeShown = true;
		}
		if(activeBuilding.ShowChoicePanel())
		{
			choicePanel.UpdatePanel();
			choicePanel.Pulse();
			choiceShown = true;
		}
		if(activeBuilding.ShowVillagerPanel())
		{
			villagerPanel.UpdatePanel();
			villagerPanel.Pulse();
			villagerShown = true;
		}
		// The linked entity count is checked first, so the building is only asked about indexes it
		// has.
		if(activeBuilding.GetNumberOfLinkedEntities() > 0 && activeBuilding.ShowLinkedResearchPanel(0))
		{
			researchPanel1.UpdatePanel();
			researchPanel1.Pulse();
			research1Shown = true;
		}
		if(activeBuilding.GetNumberOfLinkedEntities() > 1 && activeBuilding.ShowLinkedResearchPanel(1))
		{
			researchPanel2.UpdatePanel();
			researchPanel2.Pulse();
			research2Shown = true;
		}
		// Layout priority: research panels first, then choice, then upgrade (with or without
		// villager), then villager alone. Only research 1 puts info at -205 and research 1 at 155.
		// Both put them at -410, -50 and 355.
		if(research1Shown)
		{
			if(!research2Shown)
			{
				buildingInfoPanel.rectTransform.anchoredPosition = new Vector2(-205, 0);
				researchPanel1.rectTransform.anchoredPosition = new Vector2(155, 0);
			}
			else
			{
				buildingInfoPanel.rectTransform.anchoredPosition = new Vector2(-410, 0);
				researchPanel1.rectTransform.anchoredPosition = new Vector2(-50, 0);
				researchPanel2.rectTransform.anchoredPosition = new Vector2(355, 0);
			}
		}
		else if(research2Shown)
		{
			buildingInfoPanel.rectTransform.anchoredPosition = new Vector2(-205, 0);
			researchPanel2.rectTransform.anchoredPosition = new Vector2(155, 0);
		}
		else if(choiceShown)
		{
			buildingInfoPanel.rectTransform.anchoredPosition = new Vector2(-255, 0);
		}
		else if(upgradeShown)
		{
			if(villagerShown)
			{
				buildingInfoPanel.rectTransform.anchoredPosition = new Vector2(-410, 0);
				buildingUpgradePanel.rectTransform.anchoredPosition = new Vector2(-95, 0);
				villagerPanel.rectTransform.anchoredPosition = new Vector2(315, 0);
			}
			else
			{
				buildingInfoPanel.rectTransform.anchoredPosition = new Vector2(-160, 0);
				buildingUpgradePanel.rectTransform.anchoredPosition = new Vector2(160, 0);
			}
		}
		else if(villagerShown)
		{
			// The multiple level panel is refreshed and pulsed only in this villager-only layout.
			villagerPanel.rectTransform.anchoredPosition = new Vector2(155, 0);
			buildingInfoPanel.rectTransform.anchoredPosition = new Vector2(-255, 0);
			multipleLevelPanel.UpdatePanel();
			multipleLevelPanel.Pulse();
		}
		else
		{
				// With no other panel shown, the info panel is centred.
				buildingInfoPanel.rectTransform.anchoredPosition = new Vector2(0, 0);
		}

	}

	public void UpdateSoldierByNumber(int number)
	{
		soldierUpdater.UpdateSoldierByNumber(number);
	}

	public void UpdateSoldiers()
	{
		// Soldiers are refreshed only while the main panel's object is active.
		if(mainPanel.gameObject.activeSelf) soldierUpdater.UpdateSoldiers();
	}
}
