/*
 * Reward entity panel that adds the reward's resource icon and amount on top of UIPanel's update,
 * skipping either one when its UI element is unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardPanel : UIPanel
{
    public RewardEntity GetRewardEntity()
    {
        return (RewardEntity)activeEntity;
    }

    public override void UpdatePanel()
    {
        base.UpdatePanel();
        if (entityRewardIcon != null)
        {
            entityRewardIcon.sprite = GetResourceIcon(GetRewardEntity().GetRewardType());
        }

        if (entityRewardAmount != null)
        {
            entityRewardAmount.text = ConvertNumberToNiceNumber(GetRewardEntity().GetRewardAmount());
        }
    }
}
