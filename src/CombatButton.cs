/*
 * Button for one combat unit. UpdatePanel shows the unit's icon and cost when it is unlocked, or a
 * black icon with no cost when it is locked. PressButton hires the unit only when it is unlocked
 * and no revolution is under way.
 */
using UnityEngine;
using UnityEngine.UI;

public class CombatButton : GameClass 
{
	public CombatEntity activeCombatEntity;
	public Button button;
	public Image icon;
	public Text unitCost;

	public void UpdatePanel()
	{
		if(activeCombatEntity.IsUnlocked())
		{
			button.interactable = true;
			icon.sprite = activeCombatEntity.GetEntityIcon();
			icon.color = Color.white;
			unitCost.gameObject.SetActive(true);
			// The cost shown is for the unit's current level.
			unitCost.text = ConvertNumberToNiceNumber(activeCombatEntity.GetUnitCost(activeCombatEntity.GetLevel()));
		}
		else
		{
			button.interactable = false;
			icon.sprite = activeCombatEntity.GetEntityIcon();
			icon.color = Color.black;
			unitCost.gameObject.SetActive(false);
		}
	}

	public void PressButton()
	{
		if(activeCombatEntity.IsUnlocked())
		{
			if(!InRevolution())
			{
				GetCombatManager().HireNewUnit(activeCombatEntity, false);
			}
		}
	}
}
