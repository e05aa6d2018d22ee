using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dragon user interface.
/// - Shows the number of dragon tokens left
/// - Button is clickable for an offer once per day
/// </summary>

public class DragonUI : UIClass {
	public AdReward dragonAdReward;
	public Button dragonButton;
	public Text notAvailableText, tokenAmount;

	public void PressTokenButton()
	{
		dragonAdReward.PurchaseEntity ();
	}
		
	public override void UpdatePanel()
	{
		tokenAmount.text = "x" + ConvertNumberToNiceNumber (GetCurrencyManager ().GetDragonTokens ().GetCurrencyAmount ());
		if (dragonAdReward.CanBePurchasedToday ()) {
			dragonButton.interactable = true;
			notAvailableText.text = "(Once per Day)";
		} else {
			dragonButton.interactable = false;
			notAvailableText.text = "(" + ConvertIntToTime((int)GetGameManager().GetTimeTillNextDay(),false) + " until available)";
		}

	}
}
