/*
 * Draws the currency bar. Each UpdatePanel call rereads every value from the currency manager, so
 * both ShowRevolutionPanel and UpdateGoldPerSec just trigger a full redraw. The per-second text is
 * kept in amountPerSec, so redraws between gold-rate updates keep the last rate. The crystal slot
 * switches to villager level when the active building's cost type is villager level.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Currency user interface.
/// - Submits currency panel update calls to other classes
/// </summary>

public class CurrencyUI : UIClass {
	public Text goldAmount, goldPerSec, gemAmount, unrestAmount, dominationAmount, prestigePointsAmount, powerCrystalsAmount;
	public ProgressBar revolutionBar;
	public Image powerCrystalIcon;
	/// <summary>
	/// Keeps the last formatted rate between per-second updates.
	/// </summary>
	private string amountPerSec = "(0 per sec)";
	private bool showRevolution = false;
    public Text scoreText, scoreTitleText;
    public RectTransform revolutionPanel;

	public void ShowRevolutionPanel(bool state)
	{
		showRevolution = state;
		UpdatePanel ();
	}

    public void UpdateScoreTitleText()
    {
    }
		
	public override void UpdatePanel(){
		goldAmount.text = ConvertNumberToNiceNumber (GetCurrencyManager ().GetGold ().GetCurrencyAmount (),true);
		goldPerSec.text = amountPerSec;
        scoreText.text = ConvertNumberToNiceNumber(GetCurrencyManager().GetScore().GetCurrencyAmount());
		gemAmount.text = ConvertNumberToNiceNumber (GetCurrencyManager ().GetGems ().GetCurrencyAmount ());
		// Shows unrest as amount over cap, for example "850/1000", with the bar filled from the
		// same two values.
		unrestAmount.text = ConvertNumberToNiceNumber (GetCurrencyManager ().GetUnrest ().GetCurrencyAmount ()) + "/" + ConvertNumberToNiceNumber (GetCurrencyManager().GetMaxUnrest ());
		revolutionBar.UpdateProgressBar (GetCurrencyManager ().GetUnrest ().GetCurrencyAmount (), GetCurrencyManager ().GetMaxUnrest ());
		prestigePointsAmount.text = ConvertNumberToNiceNumber (GetCurrencyManager ().GetPrestigePoints ().GetCurrencyAmount ());
		if (GetActiveBuilding ().GetCostType () == ResourceID.VillagerLevel) {
			powerCrystalIcon.sprite = GetResourceIcon (ResourceID.VillagerLevel);
			powerCrystalsAmount.text = ConvertNumberToNiceNumber (GetCurrencyManager().GetVillagerLevel().GetCurrencyAmount());
		} else {
			powerCrystalIcon.sprite = GetResourceIcon (ResourceID.PowerCrystals);
			powerCrystalsAmount.text = ConvertNumberToNiceNumber (GetCurrencyManager().GetPowerCrystals().GetCurrencyAmount());
		}
		if (showRevolution) {
			revolutionPanel.gameObject.SetActive (true);
		} else {
			revolutionPanel.gameObject.SetActive (false);
		}
		// Domination is shown with one decimal and a percent sign, for example 12.3%.
		dominationAmount.text = GetBuildingManager().GetDominationAmount().ToString("N1") + "%";
	}

	public void UpdateGoldPerSec(double amount){
		// Overwrites the cached rate string before redrawing, so the new value appears
		// immediately.
		amountPerSec = "(" + ConvertNumberToNiceNumber(amount) + " ps)";
		UpdatePanel ();
	}
}
