/*
 * Row for a reward entity. A claimed reward shows "Already Claimed" with a disabled button;
 * otherwise the button is enabled only when the cost is affordable, and the cost text is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlienRewardPanel : UIPanel 
{
	public Button mainButton;

	public RewardEntity GetRewardEntity()
	{
		return (RewardEntity)activeEntity;
	}

	public override void UpdatePanel ()
	{
		base.UpdatePanel ();

		if (GetRewardEntity ().IsPurchased ()) 
		{
			mainButton.interactable = false;
			entityCost.text = "Already Claimed";
		} 
		else 
		{
			if(GetRewardEntity().CanAfford())
			{
				mainButton.interactable = true;
			}
			else
			{
				mainButton.interactable = false;
			}

			entityCost.text = GetRewardEntity().GetCostString();
		}
	}
}
