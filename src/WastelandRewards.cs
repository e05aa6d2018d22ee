/*
 * A raid outpost that opens the raid UI and can be raided only while its level equals the Idle
 * state. Its reward pool widens with orc rank.
 */
using UnityEngine;

public class WastelandRewards : BuildingEntity
{
    public RewardEntity[] wastelandRewards;

    public RewardEntity GetRandomWastelandReward()
    {
        // Rank sets the highest reward index, capped at the last reward; rank 2 with five rewards
        // draws from 0 to 2, and rank 9 draws from 0 to 4.
        int maxRewardIndex = (int)GetCurrencyManager().GetOrcRank().GetCurrencyAmount();
        if(maxRewardIndex >= wastelandRewards.Length)
        {
            maxRewardIndex = wastelandRewards.Length - 1;
        }
        // The integer Random.Range excludes its upper bound, so the + 1 makes the capped index
        // itself selectable.
        return wastelandRewards[Random.Range(0, maxRewardIndex + 1)];
    }

    public override void PressCoreButton()
    {
        GetUIManager().ShowRaidUI();
    }

    public override bool ShowChoicePanel()
    {
        if (GetLevel() == (int)WastelandState.Idle)
        {
            return true;
        }
        return false;
    }

    public override bool ShowBuildingUpgradePanel()
    {
        return false;
    }

    public override bool IsBuildingTravellable()
    {
        return false;
    }

    public override string GetUpgradeName()
    {
        return "Raid Outpost";
    }

    public override string GetUpgradeDesc()
    {
        return "Raid this Outpost, the better your rank the more available rewards.";
    }

    public override string GetLevelText()
    {
        return "Not Upgradable";
    }

    public override string GetCategoryText()
    {
        if(GetLevel() == (int)WastelandState.Idle)
        {
            return "This building can be raided for rewards.";
        }
        return "This building has been raided.";
    }
}
