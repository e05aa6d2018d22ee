/*
 * Runs the raid screen. A raid is allowed only while the wasteland reward building is idle. It
 * then pays a random reward, marks the building won, raises the orc rank and raid counts, and
 * plays a two-second chest animation before showing the prize and the claim button. UpdatePanel
 * puts the screen back in its pre-raid state. chestOpening is true during the animation so the
 * back button cannot close the panel mid-reveal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RaidUI : UIClass
{
    public Image raidIcon;

    public Button openButton;
    public Button returnButton;
    public Button showRewardsButton;
    public Button claimButton;

    public Animator raidAnimator;
    public Animator rankAnimator;
    public Animator prizeAnimator;

    public Text rewardText;
    public Image rewardIcon;

    public Sprite normalRaid;
    public Sprite destroyedRaid;

    public Image rankIcon;
    public Sprite[] rankSprite;

    bool chestOpening;

    public override bool DoesBackButtonClosePanel()
    {
        if (!chestOpening)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Rank is clamped to the last sprite: with 4 sprites, ranks 0 to 3 map directly and rank 9
    /// shows sprite 3.
    /// </summary>
    public Sprite GetRankSprite()
    {
        var orcRank = (int)GetCurrencyManager().GetOrcRank().GetCurrencyAmount();

        if (orcRank >= rankSprite.Length)
        {
            return rankSprite[rankSprite.Length - 1];
        }
        else
        {
            return rankSprite[orcRank];
        }
    }

    public void Raid()
    {
        var wastelandRewardBuilding = GetBuildingManager().GetWastelandRewardBuilding();
        // Only an idle building can be raided. Setting it to Won below blocks another raid until
        // its level returns to Idle.
        if (wastelandRewardBuilding != null && wastelandRewardBuilding.GetLevel() == (int)WastelandState.Idle)
        {
            var reward = wastelandRewardBuilding.GetRandomWastelandReward();

            if (reward != null)
            {
                // Reported with a null entity, so any raid counts toward a raid quest.
                GetQuestManager().ProgressQuest(QuestID.RaidNumber, 1, null, true);

                reward.PurchaseEntity();

                wastelandRewardBuilding.SetLevel((int)WastelandState.Won);

                // Rank rises before GetRankSprite is called, so the icon prepared below already
                // shows the new rank.
                GetCurrencyManager().GetOrcRank().AddCurrencyAmount(1);
                GetCurrencyManager().GetTotalRaidNumber().AddCurrencyAmount(1);
                GetAchievementManager().IncreaseAchievementValue(EntityID.AchievementRaidNumber, 1);

                // Hidden for the reveal; UpdatePanel shows them again and hides the claim button.
                openButton.gameObject.SetActive(false);
                returnButton.gameObject.SetActive(false);
                showRewardsButton.gameObject.SetActive(false);

                rankAnimator.gameObject.SetActive(false);
                rankAnimator.SetBool("Open", false);

                rankIcon.sprite = GetRankSprite();

                IncreaseScore(50000);

                StartCoroutine(RaidIEnumerator(reward));
            }
        }
    }

    IEnumerator RaidIEnumerator(RewardEntity reward)
    {
        chestOpening = true;

        raidAnimator.SetTrigger("Open");
        // The reward was already granted in Raid, so this wait only delays the display of the
        // prize.
        yield return new WaitForSeconds(2f);

        rankAnimator.gameObject.SetActive(true);
        prizeAnimator.gameObject.SetActive(true);

        raidIcon.sprite = destroyedRaid;

        rewardIcon.gameObject.SetActive(true);

        GetBuildingManager().GetWastelandRewardBuilding().UpdateEntity();

        rewardIcon.sprite = GetResourceIcon(reward.GetRewardType());
        rewardText.text = ConvertNumberToNiceNumber(reward.GetRewardAmount());

        prizeAnimator.SetBool("Open", true);
        rankAnimator.SetBool("Open", true);

        claimButton.gameObject.SetActive(true);

        GetAchievementManager().ReportRaiderLeaderboard();

        chestOpening = false;
    }

    public override void UpdatePanel()
    {
        rankAnimator.gameObject.SetActive(true);
        rankAnimator.SetBool("Open", true);
        rankIcon.sprite = GetRankSprite();

        openButton.gameObject.SetActive(true);
        returnButton.gameObject.SetActive(true);
        showRewardsButton.gameObject.SetActive(true);
        claimButton.gameObject.SetActive(false);
        raidIcon.sprite = normalRaid;

        rewardIcon.gameObject.SetActive(false);
    }
}
