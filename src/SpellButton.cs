/*
 * One on-screen spell slot, tied to a spell building. Until a choice is made it shows the
 * building's first spell icon in black with "???" and stays disabled. After that it reads the
 * chosen spell's cooldown currency, then either shows the remaining time and disables, or shows
 * the unrest cost and enables. A press fires the spell through SpellManager and redraws the slot
 * at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpellButton : GameClass {
	
	public SpellGenBuilding spellGenBuilding;

	public Button button;
	public Image icon;

	public Text spellCost;
	public Text spellTime;

	public bool MadeChoice(){
		return spellGenBuilding.MadeChoice();
	}

	public void UpdatePanel(){
		if (MadeChoice()){
			icon.color = Color.white;
			SpellEntity spellEntity = (SpellEntity)spellGenBuilding.GetChosenEntity();
			Currency spellCurrency = GetCurrencyManager().FindCurrencyByID(spellEntity.cooldownCurrency);
			double cooldown = spellCurrency.GetCurrencyAmount();
			icon.sprite = spellEntity.GetEntityIcon();
			// The cooldown is a currency amount truncated to an int for display, e.g. 12.7 becomes
			// 12.
			if (cooldown > 0){
				spellTime.text = ConvertIntToTime((int) cooldown, true);
				spellTime.gameObject.SetActive(true);
				spellCost.gameObject.SetActive(false);
				button.interactable = false;
			} else {
				spellTime.gameObject.SetActive(false);
				spellCost.gameObject.SetActive(true);
				button.interactable = true;
				spellCost.text = ConvertNumberToNiceNumber(spellEntity.GetUnrestEffect());
			}
		} else {
			button.interactable = false;
			icon.sprite = spellGenBuilding.spellEntities[0].GetEntityIcon();
			spellCost.gameObject.SetActive(false);
			spellTime.gameObject.SetActive(true);
			icon.color = Color.black;
			spellTime.text = "???";
		}
	}

	/// <summary>
	/// Only updates the timer text; showing the cost and re-enabling the button when the cooldown
	/// reaches 0 needs UpdatePanel.
	/// </summary>
	public void UpdateCurrency(){
		if (MadeChoice()){
			SpellEntity spellEntity = (SpellEntity)spellGenBuilding.GetChosenEntity();
			Currency spellCurrency = GetCurrencyManager().FindCurrencyByID(spellEntity.cooldownCurrency);
			double cooldown = spellCurrency.GetCurrencyAmount();
			spellTime.text = ConvertIntToTime((int) cooldown, true);
		}
	}
	
	public void PressButton(){
		if (MadeChoice()){
			// No spell fires while InRevolution is true.
			if (!InRevolution()){
				GetSpellManager().FireSpell(spellGenBuilding);
				UpdatePanel();
			}
		}
	}
}
