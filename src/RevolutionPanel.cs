/*
 * Revolution reward panel. The button hands off to the reward entity, an ad icon appears only for
 * ad rewards, and the amount is shown as a percentage reduction.
 */
using UnityEngine;
using UnityEngine.UI;

public class RevolutionPanel : RewardPanel
{
    public Transform adIcon;

    public override void PressButton()
    {
        GetRewardEntity().PressPanelButton();
    }

    public override void UpdatePanel()
    {
        base.UpdatePanel();

        if (adIcon != null)
        {
            if (GetRewardEntity().IsAdReward())
            {
                adIcon.gameObject.SetActive(true);
            }
            else
            {
                adIcon.gameObject.SetActive(false);
            }
        }

        if (entityRewardAmount != null)
        {
            // Overwrites the text set by base.UpdatePanel: a rewardAmount of 20 shows "-20%".
            entityRewardAmount.text = "-" + ConvertNumberToNiceNumber(GetRewardEntity().rewardAmount) + "%";
        }
    }
}
