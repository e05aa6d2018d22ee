/*
 * Lays out up to three reward slots for a pack. Each reward's icon and amount fill the slot with
 * the same index, then the number filled decides which holders are shown and where they sit.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardPackPanel : GameClass 
{
    public RectTransform[] rewardHolder;
    public Text[] rewardText;
    public Image[] rewardIcons;

    public void SetRewards(RewardPack rewardPack)
    {
        var rewardCount = 0;
        // The loop runs to MaxRewardEntities, so rewardIcons and rewardText need that many
        // entries; lookups past the pack's length return null and are skipped.
        for(int i = 0; i < (int)MaxEntitySystem.MaxRewardEntities; i++)
        {
            var reward = rewardPack.GetRewardEntityByNumber(i);

            if(reward != null)
            {
                rewardIcons[i].sprite = GetResourceIcon(reward.GetRewardType());
                rewardText[i].text = ConvertNumberToNiceNumber(reward.GetRewardAmount());
                rewardCount++;
            }
        }

        // Holders are centred 100 units apart: one sits at 0, two at -50 and 50, three at -100, 0
        // and 100. A count of 0, or more than 3, leaves the holders as they were.
        if(rewardCount == 1)
        {
            rewardHolder[0].gameObject.SetActive(true);
            rewardHolder[1].gameObject.SetActive(false);
            rewardHolder[2].gameObject.SetActive(false);

            rewardHolder[0].anchoredPosition = new Vector2(0, 0);
        }
        else if (rewardCount == 2)
        {
            rewardHolder[0].gameObject.SetActive(true);
            rewardHolder[1].gameObject.SetActive(true);
            rewardHolder[2].gameObject.SetActive(false);

            rewardHolder[0].anchoredPosition = new Vector2(-50, 0);
            rewardHolder[1].anchoredPosition = new Vector2(50, 0);
        }
        else if (rewardCount == 3)
        {
            rewardHolder[0].gameObject.SetActive(true);
            rewardHolder[1].gameObject.SetActive(true);
            rewardHolder[2].gameObject.SetActive(true);

            rewardHolder[0].anchoredPosition = new Vector2(-100, 0);
            rewardHolder[1].anchoredPosition = new Vector2(0, 0);
            rewardHolder[2].anchoredPosition = new Vector2(100, 0);
        }
    }
}
