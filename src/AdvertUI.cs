/*
 * Shows one advert reward and lets the player take it. ShowAdvertReward stores the reward,
 * UpdatePanel fills the name, description, icons and amount from it, and PressButton passes the
 * purchase to the reward itself. Both UpdatePanel and PressButton do nothing while no reward is
 * set.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdvertUI : UIClass 
{
	public AdReward activeAdvertReward;
	public Text boostName;
	public Text boostDesc;
	public Text boostClaimText;
	public Image boostIcon;
	public Text boostClaimButtonText;
	public Text boostRewardAmount;
	public Image boostRewardIcon;

	#region Hmm
	public void PressButton()
	{
		// Does nothing until ShowAdvertReward has supplied a reward.
		if (activeAdvertReward != null) 
		{
			activeAdvertReward.PurchaseEntity ();
		}
	}

	public void ShowAdvertReward(AdReward newAdReward)
	{
		activeAdvertReward = newAdReward;
	}
	#endregion

	#region Update Panel
	public override void UpdatePanel ()
	{
		if (activeAdvertReward != null) 
		{
			boostName.text = activeAdvertReward.entityName;
			boostDesc.text = activeAdvertReward.entityDesc;
			boostIcon.sprite = activeAdvertReward.GetEntityIcon();
			boostRewardAmount.text = activeAdvertReward.GetRewardAmountTitle();
			boostRewardIcon.sprite = GetResourceIcon(activeAdvertReward.rewardType);

			// When adverts are removed, the prompt and button switch from watching an advert to a
			// plain claim.
			if(GetCurrencyManager().AdvertsRemoved())
			{
				boostClaimText.text = "Claim this reward";
				boostClaimButtonText.text = "Claim";
			}
			else
			{
				boostClaimText.text = "Watch an Advert to claim reward";
				boostClaimButtonText.text = "Watch";
			}
		}
	}
	#endregion
}
