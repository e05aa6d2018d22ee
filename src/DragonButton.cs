/*
 * Drives the dragon summon button from the DragonBuilding unlock state, the dragonTime cooldown
 * and the dragon tokens. UpdatePanel shows one of three looks: locked with a black icon and "???",
 * cooling down with the remaining time, or ready with the cost and enabled only with at least one
 * token. PressButton summons, starts a 60 cooldown, spends a token and counts the achievement.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dragon button.
/// - Shows the button if the button is unlocked
/// - Decrements the tokens on button press
/// </summary>
public class DragonButton : GameClass 
{
	public DragonBuilding dragonBuilding;
	public Button button;
	public Image icon;
    public Text spellCost, spellTime;

	public bool Unlocked()
	{
		return dragonBuilding.IsUnlocked ();
	}
		
	public void UpdatePanel()
	{
		if (Unlocked ()) {
			icon.color = Color.white;
			double time = GetCurrencyManager ().GetDragonTime ().GetCurrencyAmount ();
			if (time > 0) {
				// The cast truncates, so 12.7 remaining shows as 12.
				spellTime.text = ConvertIntToTime ((int)time, true);
                spellTime.gameObject.SetActive(true);
                spellCost.gameObject.SetActive(false);
                button.interactable = false;
			} else {
                spellTime.gameObject.SetActive(false);
                spellCost.gameObject.SetActive(true);
                if (GetCurrencyManager ().GetDragonTokens ().GetCurrencyAmount () >= 1) {
					button.interactable = true;
				} else {
					button.interactable = false;
				}
			}
		} else {
			button.interactable = false;
            spellCost.gameObject.SetActive(false);
            spellTime.gameObject.SetActive(true);
            icon.color = Color.black;
			spellTime.text = "???";

		}
	}

	/// <summary>
	/// Refreshes only the time text. UpdatePanel must still run to re-enable the button when the
	/// cooldown ends.
	/// </summary>
	public void UpdateCurrency(){
		if (Unlocked ()) {
			double time = GetCurrencyManager ().GetDragonTime ().GetCurrencyAmount ();
			spellTime.text = ConvertIntToTime ((int)time, true);
		}
	}

	public void PressButton()
	{
		// The conditions are rechecked on press, and a revolution blocks the summon even though
		// UpdatePanel leaves the button enabled then.
		if (Unlocked () && !InRevolution () && GetCurrencyManager().GetDragonTime().GetCurrencyAmount() <= 0) {
			if (GetCurrencyManager ().GetDragonTokens ().GetCurrencyAmount () >= 1) {
				GetCombatManager ().SummonDragon ();
				GetCurrencyManager ().GetDragonTime ().SetCurrencyAmount (60);
				GetCurrencyManager ().GetDragonTokens ().AddCurrencyAmount (-1);
				GetAchievementManager ().IncreaseAchievementValue (EntityID.AchievementDragons, 1);
				UpdatePanel ();
			}
		}
	}
}
