/*
 * Confirmation panel for reward entities. PressButton tries the purchase. UpdatePanel pulses the
 * panel, shows the reward amount according to its currency, either as "x" plus the amount or as
 * "+" plus a time, or hides it. It then runs the base update.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmPanel : UIPanel 
{
	public UIAnimationPanel confirmConstantPulse;

	public override void PressButton()
	{
		if(GetActiveEntity().PurchaseEntity())
		{
		}
	}

	public RewardEntity GetRewardEntity()
	{
		// The active entity must be a RewardEntity, or this cast throws.
		return (RewardEntity)activeEntity;
	}

	public override void UpdatePanel()
	{
		confirmConstantPulse.ConstantPulse(true);

		Currency c = GetCurrencyManager().FindCurrencyByID(GetRewardEntity().rewardType);

		if(c != null)
		{
			//Update Amount
			if(c.showNumberOnConfirmPanel)
			{
				entityRewardAmount.gameObject.SetActive(true);
				entityRewardAmount.text = "x" + ConvertNumberToNiceNumber(GetRewardEntity().GetRewardAmount());
				// For time currencies the "x" text is replaced by a formatted time, with the
				// amount truncated to an int.
				if(c.IsTime())
				{
					entityRewardAmount.text = "+" + ConvertIntToTime((int)GetRewardEntity().GetRewardAmount(), false);
				}
			}
			else
			{
				entityRewardAmount.gameObject.SetActive(false);
			}
		}
		else
		{
			entityRewardAmount.gameObject.SetActive(false);
		}
		
		base.UpdatePanel();
	}
}
