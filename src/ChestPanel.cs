/*
 * Entry for a chest reward that adds an x-prefixed reward amount after the base panel refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestPanel : UIPanel 
{
	public RewardEntity GetRewardEntity()
	{
		return (RewardEntity)activeEntity;
	}

	public override void UpdatePanel ()
	{
		base.UpdatePanel ();

		entityRewardAmount.text = "x" + ConvertNumberToNiceNumber (GetRewardEntity().rewardAmount);
	}
}
