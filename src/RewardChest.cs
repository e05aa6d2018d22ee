/*
 * Chest currency. OpenChest spends one chest and returns a random non-alien item weighted by
 * rarity. GrantChestReward levels the prize up, or gives the duplicate reward if it is already
 * maxed. Opening alone changes no item level; the result has to be passed on to GrantChestReward.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class RewardChest : Currency
{
    public Sprite closedChest;
    public Sprite openedChest;
    public RewardEntity dupeReward;
    public Rarity[] rarities;

    public int commonChance = 25;
    public int rareChance = 10;
    public int epicChance = 5;
    public int legendaryChance = 1;

    public int GetChanceAmount(Rarity rarity)
    {
        switch(rarity)
        {
            case Rarity.Common:
                return commonChance;
            case Rarity.Rare:
                return rareChance;
            case Rarity.Epic:
                return epicChance;
            case Rarity.Legendary:
                return legendaryChance;
        }
        // Rarities outside the four listed weigh 0 and are never picked.
        return 0;
    }

    public ItemEntity GetRandomItem()
    {
        int totalChances = 0;
        int itemChances = 0;
        int chance = 0;
        List<ItemEntity> itemList = new List<ItemEntity>();
        List<ItemEntity> nonAlienItems = new List<ItemEntity>();
        for (int i = 0; i < GetResearchManager().itemHolder.research.Length; i++)
        {
            ItemEntity currentItem = (ItemEntity)GetResearchManager().itemHolder.research[i];
            if(currentItem.IsAlien() == false)
            {
                nonAlienItems.Add(currentItem);
            }
        }

        // Only rarities listed in rarities are eligible, in that list's order. A rarity listed
        // twice adds its items twice, which doubles their odds.
        for (int i = 0; i < rarities.Length; i++)
        {
            for (int j = 0; j < nonAlienItems.Count; j++)
            {
                if (rarities[i] == nonAlienItems[j].GetRarity())
                {
                    itemList.Add(nonAlienItems[j]);
                }
            }
        }
        for (int j = 0; j < itemList.Count; j++)
        {
            totalChances += GetChanceAmount(itemList[j].rarity);
        }

        // Weighted pick: Random.Range with ints excludes the upper bound. With two commons (25
        // each) and one rare (10) the total is 60. A roll of 0–24 picks the first common, 25–49
        // the second, and 50–59 the rare.
        chance = UnityEngine.Random.Range(0, totalChances);

        for (int i = 0; i < itemList.Count; i++)
        {
            itemChances += GetChanceAmount(itemList[i].rarity);

            if(chance < itemChances)
            {
                return itemList[i];
            }
        }

        // Reached when no eligible item carries any weight, for example when the list is empty.
        return null;
    }
    public void GrantChestReward(GameEntity prize)
    {
        if (prize.IsEntityMaxLevel() == false)
        {
            prize.SetLevel(prize.GetLevel() + 1);
            GetGameManager().CheckForAchievements();
            GetResearchManager().UpdateAllBonusValues();
            GetAchievementManager().ReportRelicLeaderboard();
        }else
        {
            // A maxed prize turns into a purchase of the duplicate reward.
            dupeReward.PurchaseEntity();
        }
    }

    public ItemEntity OpenChest()
    {
        // One chest is spent before the roll. With none left, a not-enough-currency message shows
        // and null is returned.
        if(GetCurrencyAmount() > 0)
        {
            AddCurrencyAmount(-1);
        }else
        {
            GetUIManager().ShowConfirmMessage(this, ConfirmUIID.NotEnoughCurrency);
            return null;
        }

        GetAchievementManager().IncreaseAchievementValue(EntityID.AchievementChests, 1);

        return GetRandomItem();
    }

    public override ResourceID GetCostType()
    {
        return this.resourceID;
    }

    public override int GetLevel()
    {
        return 0;
    }
}
