/*
 * Shows one IAP item in the store UI and treats the panel's active entity as an IAPItem. After the
 * base update it swaps the promotional text, price and main button for an already-bought marker
 * when a non-consumable is unlocked. It then fills the reward amount and icon from the first
 * reward and disables the main button while a purchase or restore runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPPanel : UIPanel 
{
    public Text promotionalText;
    public Transform alreadyBought;
    public Button mainButton;

	public IAPItem GetIAPItem()
	{
		return (IAPItem)GetActiveEntity ();
	}

	public override void UpdatePanel ()
	{
		base.UpdatePanel ();

		if (mainButton != null)
		{
			// The button is re-enabled first, so only the unlocked and busy checks below can
			// disable it.
			mainButton.interactable = true;
		}

		if (alreadyBought != null)
        {
			if (GetIAPItem () != null) {

				if (!GetIAPItem ().consumable) {
					if (GetIAPItem ().AlreadyUnlocked ()) {
						promotionalText.gameObject.SetActive (false);
						alreadyBought.gameObject.SetActive (true);
                        entityCost.gameObject.SetActive(false);
						mainButton.interactable = false;
					} else {
						promotionalText.gameObject.SetActive (true);
						alreadyBought.gameObject.SetActive (false);
                        entityCost.gameObject.SetActive(true);
						
						mainButton.interactable = true;
					}
				} else {
					if (alreadyBought != null) {
						alreadyBought.gameObject.SetActive (false);
					}
				}
			} else {
				if (alreadyBought != null) {
					alreadyBought.gameObject.SetActive (false);
				}
			}
        }

		if (entityRewardAmount != null)
		{
			entityRewardAmount.text = ConvertNumberToNiceNumber (GetIAPItem ().GetFirstRewardEntity ().GetRewardAmount ());
		}

		if (entityRewardIcon != null) {
			entityRewardIcon.sprite = GetResourceIcon (GetIAPItem ().GetFirstRewardEntity ().GetRewardType ());
		}

		if (promotionalText != null) {

			promotionalText.text = GetIAPItem ().promotionalText;
		}

		if (GetIAPManager().IsPurchasingOrRestoring())
		{
			if (mainButton != null)
			{
				mainButton.interactable = false;
			}
		}

    }

}
