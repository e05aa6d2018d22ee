/*
 * Popup shown when the active entity's cost can't be paid; it names the cost currency, the amount
 * needed and the amount held. SetDesc lays out the buttons: when the currency is flagged to open
 * its shop and extraLockRequirement is unlocked, a "Get More" button sits beside a no button, and
 * otherwise a single centred "Continue" button remains. GetMoreCurrency applies the same test and
 * either opens the currency's shop or just returns.
 */
using UnityEngine;
using UnityEngine.UI;



public class NotEnoughCurrencyPanel : UIPanel 
{
	public RectTransform yesButtonAnchor;
	public Text yestButtonText;
	public RectTransform noButtonAnchor;
	public RectTransform continueButtonAnchor;
	public ExtraLockRequirements extraLockRequirement;

	public void GetMoreCurrency()
	{
		if (GetCurrencyManager().FindCurrencyByID(GetActiveEntity().GetCostType()).openShopIfNotEnough) {
			if (extraLockRequirement.IsUnlocked ()) {
				GetCurrencyManager().FindCurrencyByID(GetActiveEntity().GetCostType()).GetMoreCurrency();
			} else {
				GetUIManager ().PressReturnButton ();
			}
		} else {
			GetUIManager ().PressReturnButton ();
		
		}
	}

	public override void SetCostIcon ()
	{
		if (costIcon != null) {
			costIcon.sprite = GetCurrencyManager().FindResourceIcon(GetActiveEntity().GetCostType());
		}
	}

	public override void SetName ()
	{
		if (entityName != null) {
			entityName.text = "Not enough " + GetCurrencyManager ().FindResourceName (GetActiveEntity ().GetCostType ());
		}
	}

	public override void SetDesc ()
	{
		if (entityDesc != null) {
			string newDesc = "Not enough " + GetCurrencyManager().FindResourceName (GetActiveEntity ().GetCostType ()) + ". You need " + ConvertNumberToNiceNumber (GetActiveEntity ().GetCostAmount ());


			double amount = GetCurrencyManager().FindCurrencyByID (GetActiveEntity ().GetCostType ()).GetCurrencyAmount();
			// A zero or negative balance gets the wording "you don't have any" instead of a
			// number.
			if ( amount >0 ) {
				newDesc += " but you only have " + ConvertNumberToNiceNumber (amount) + ".";
			}
			else {
				newDesc += " but you don't have any.";
			}
			entityDesc.text = newDesc;

			continueButtonAnchor.gameObject.SetActive (false);

			if (GetCurrencyManager().FindCurrencyByID(GetActiveEntity().GetCostType()).openShopIfNotEnough == true && extraLockRequirement.IsUnlocked ()==true) {
				yesButtonAnchor.gameObject.SetActive (true);
				// -180 shifts the yes button left to make room for the no button; 0 centres it
				// when it is alone.
				yesButtonAnchor.anchoredPosition = new Vector2 (-180, -275);
				noButtonAnchor.gameObject.SetActive (true);
				yestButtonText.text = "Get More";
			} else {
				yesButtonAnchor.gameObject.SetActive (true);
				yesButtonAnchor.anchoredPosition = new Vector2 (0, -275);
				noButtonAnchor.gameObject.SetActive (false);
				yestButtonText.text = "Continue";
			}
		}
	}

}
