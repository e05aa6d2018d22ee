/*
 * A shop or reward entry that, when bought, grants a currency amount, another entity, an offer
 * wall or the prestige screen. purchaseOption sets the repeat rule: once ever, once per
 * revolution, once per day, or a cost that steps up with each purchase. Each rule keeps its state
 * in saved ints and strings keyed by entityID. PurchaseEntity checks these rules before the base
 * purchase, and PurchasedEntity records them before handing out the reward.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;

public class RewardEntity : GameEntity
{
    public ResourceID costType;
    public GameEntity costEntity;

    public ResourceID rewardType;
    public double rewardAmount;

    public GameEntity rewardEntity;

    public PurchaseOption purchaseOption;
    public bool iapPurchase = false;
    public bool showCurrencyConfirmation = true;

    public bool IsPurchaseOnce()
    {
        if (purchaseOption == PurchaseOption.PurchaseOnce)
        {
            return true;
        }
        return false;
    }
    public bool IsPurchaseOncePerRevolution()
    {
        if (purchaseOption == PurchaseOption.purchaseOncePerRevolution)
        {
            return true;
        }
        return false;
    }

    public bool IsPurchaseOncePerDay()
    {
        if(purchaseOption == PurchaseOption.purchaseOncePerDay)
        {
            return true;
        }
        return false;
    }

    public bool IsPurchaseIncreaseCost()
    {
        if(purchaseOption == PurchaseOption.purchaseIncreaseCosts)
        {
            return true;
        }
        return false;
    }

    public void SetIncreaseCost()
    {
        if (IsPurchaseIncreaseCost())
        {
            // The index stops at costAmount.Length, one past the last cost; GetCostAmount clamps
            // that back to the last entry.
            if (GetIncreaseLevelCost() < costAmount.Length)
            {
                SetIncreaseLevelCost(GetIncreaseLevelCost() + 1);
            }
            
        }
    }

    public int GetIncreaseLevelCost()
    {
        // A missing key reads as 0 through PlayerPrefs, so the first purchase uses costAmount[0].
        return GetSaveManager().GetSaveData("Entity" + entityID + "IncreaseCost");
    }

    public void SetIncreaseLevelCost(int newNumber)
    {
        GetSaveManager().SaveData("Entity" + entityID + "IncreaseCost", newNumber);
    }

    public bool CanBePurchasedToday()
    {
        if (!IsPurchaseOncePerDay())
        {
            return true;
        }

        // A missing stored date, whether null or empty, means the entry was never bought, so the
        // purchase is allowed.
        if(GetLastDayPurchased() == null)
        {
            return true;
        }

        if (GetLastDayPurchased() == string.Empty)
        {
            return true;
        }
        
        // A purchase on the same local calendar day as the stored one is blocked. The date is
        // parsed with the invariant culture it was written with.
        if (DateTime.Now.Date == Convert.ToDateTime(GetLastDayPurchased(), CultureInfo.InvariantCulture).Date)
        {
            return false;
        }

        return true;
    }

    public void SetPurchasedToday()
    {
        if(IsPurchaseOncePerDay())
        {
            DateTime currentDay = DateTime.Now;
            // Written with the invariant culture, so it parses back the same whatever the device
            // locale.
            string time = Convert.ToString(currentDay, CultureInfo.InvariantCulture);
            GetSaveManager().SaveDataString("Entity" + entityID + "LastDay", time);
        }
    }

    public string GetLastDayPurchased()
    {
        return GetSaveManager().GetSaveDataString("Entity" + entityID + "LastDay");
    }

    public override void ResetEntity()
    {
        // A reset clears the purchased flag for every option except PurchaseOnce.
        // Once-per-revolution rewards become available again, while one-time rewards stay bought.
        if (IsPurchaseOnce() == false)
        {
            GetSaveManager().SaveData("Entity" + entityID + "Purchased", 0);
        }
        base.ResetEntity();
    }

    public void SetPurchasedOnce()
    {
        if (IsPurchaseOncePerRevolution() == true || IsPurchaseOnce() == true)
        {
            // Only the two one-time options set the flag; the other options never get blocked
            // through IsPurchased.
            GetSaveManager().SaveData("Entity" + entityID + "Purchased", 1);
        }
    }

    public bool IsPurchased()
    {
        if (GetSaveManager().GetSaveData("Entity" + entityID + "Purchased") == 1)
        {
            return true;
        }
        return false;
    }

    public virtual bool IsAdReward()
    {
        return false;
    }

    public bool CanPurchaseAtLeastOnce()
    {
        // Repeatable options always pass; one-time options pass until the saved flag is 1.
        if(IsPurchaseOncePerRevolution() == false && IsPurchaseOnce() == false)
        {
            return true;
        }else
        {
            if(IsPurchased() == false)
            {
                return true;
            }
        }

        return false;
    }

    public override GameEntity GetCostEntity()
    {
        return costEntity;
    }

    public override bool CanAfford()
    {
        // A used one-time reward counts as unaffordable, whatever the balance.
        if(CanPurchaseAtLeastOnce())
        {
            return base.CanAfford();
        }
        return false;
    }

    public override string GetEntityName()
    {
        if (rewardType == ResourceID.Gold)
        {
            return ConvertNumberToNiceNumber(GetRewardAmount()) + " Gold";
        }
        return base.GetEntityName();
    }

    public override string GetEntityDesc()
    {
        if (rewardType == ResourceID.Gold)
        {
            return "Gain " + ConvertNumberToNiceNumber(GetRewardAmount()) + " Gold instantly.";
        }

        return base.GetEntityDesc();
    }

    public override string GetCostString()
    {
        if(GetCostAmount() == 0)
        {
            return "Free";
        }
        // Raid-count costs read as progress, for example 3/10 Raids, or as Complete once
        // affordable.
        if (costType == ResourceID.TotalRaidNumber)
        {
            if (CanAfford())
            {
                return "Complete";
            }
            return GetCurrencyManager().GetTotalRaidNumber().GetCurrencyAmount() + "/" + GetCostAmount() + " Raids";
        }

        if (costType == ResourceID.CityComplete)
        {
            if (CanAfford())
            {
                return "Complete";
            }
            return "Not Completed";
        }
        return base.GetCostString();
    }

    public string GetRewardAmountTitle()
    {
        Currency rewardCurrency = GetCurrencyManager().FindCurrencyByID(rewardType);
        if (rewardCurrency != null)
        {
            // Special reward types are checked before the generic time or amount text. Time
            // currencies show rewardAmount through ConvertIntToTime, truncated to an int.
            if (rewardCurrency.resourceID == ResourceID.DoublePrestigeBonus)
            {
                return "Double Alien Credits";
            }

            if(rewardType == ResourceID.UnrestPercentage)
            {
                return "-" + ConvertNumberToNiceNumber(rewardAmount) + "% " + rewardCurrency.GetEntityName();
            }
            if (rewardType == ResourceID.DoubleOfflineGold)
            {
                return "Doubled Offline Gold";
            }
            if (rewardCurrency.IsTime())
            {
                return rewardCurrency.GetEntityName() + " for " + ConvertIntToTime((int)rewardAmount, false);
            }else
            {
                return ConvertNumberToNiceNumber(GetRewardAmount()) + " " + rewardCurrency.GetEntityName();
            }
           
        }
        // Without a matching currency, the entity name is used.
        return entityName;
    }
    public string GetRewardAmountDesc()
    {
        Currency rewardCurrency = GetCurrencyManager().FindCurrencyByID(rewardType);
        if (rewardCurrency != null)
        {
            if (rewardCurrency.resourceID == ResourceID.DoublePrestigeBonus)
            {
                return "Doubled the amount of Alien Credits gained for fleeing.";
            }

            if (rewardType == ResourceID.UnrestPercentage)
            {
                return "-" + ConvertNumberToNiceNumber(rewardAmount) + "% " + rewardCurrency.GetEntityName() + ".";
            }
            if (rewardType == ResourceID.DoubleOfflineGold)
            {
                return "Gained another " + ConvertNumberToNiceNumber(GetRewardAmount()) + " " + rewardCurrency.GetEntityName() + ".";
            }
            if (rewardCurrency.IsTime())
            {
                return "Gained " + rewardCurrency.GetEntityName() + " for " + ConvertIntToTime((int)rewardAmount, false) + ".";
            }else
            {
                return "Gained " + ConvertNumberToNiceNumber(GetRewardAmount()) + " " + rewardCurrency.GetEntityName() + ".";
            }

            
        }
        return entityName;
    }

    /// <summary>
    /// Rewards have no level cap.
    /// </summary>
    public override bool IsEntityMaxLevel()
    {
        return false;
    }

    public virtual ResourceID GetRewardType()
    {
        return rewardType;
    }

    public virtual double GetRewardAmount()
    {
        if (GetRewardType() == ResourceID.Gold)
        {
            // Gold rewards are rewardAmount times gold per second without temporary bonuses: 60
            // with 5 gold per second gives 300.
            return rewardAmount * GetBuildingManager().GetGoldPerSec(false);
        }

        if (GetRewardType() == ResourceID.Unrest)
        {
            return rewardAmount * -1f;
        }

        if (GetRewardType() == ResourceID.UnrestPercentage)
        {
            // A percentage unrest reward takes rewardAmount percent of the current unrest,
            // negated. Unrest 200 with rewardAmount 25 gives 200 / (100 / 25) = 50, returned as
            // -50.
            return ((GetCurrencyManager().GetUnrest().GetCurrencyAmount() / (100/ rewardAmount)) * -1f);
        }

        if(GetRewardType() == ResourceID.DoubleOfflineGold)
        {
            // Doubling offline gold grants the cached offline amount once more.
            return GetCurrencyManager().GetCachedOfflineGoldAmount();
        }

        return rewardAmount;
    }

    public override ResourceID GetCostType()
    {
        return this.costType;
    }

    public override double GetCostAmount()
    {
        if(IsPurchaseIncreaseCost())
        {
            // A stepped cost reads the entry at the saved index, clamped to the last: costs [10,
            // 20, 40] charge 10, then 20, then 40, and 40 from then on. Every other option always
            // charges costAmount[0], so costAmount must not be empty.
            if(GetIncreaseLevelCost() >= costAmount.Length)
            {
                return costAmount[costAmount.Length-1];
            }
            return costAmount[GetIncreaseLevelCost()];
        }
        return costAmount[0];
    }
    
    public override void PressPanelButton()
    {
        if (CanPurchaseAtLeastOnce())
        {
            // Gem costs ask for confirmation only when affordable; otherwise PurchaseEntity is
            // called directly with no dialog.
            if (costType == ResourceID.Gems)
            {
                if (this.CanAfford())
                {
                    GetUIManager().ShowConfirmMessage(this, ConfirmUIID.Confirm);
                }else
                {
                    this.PurchaseEntity();
                }
            }else
            {
                PurchaseEntity();
            }
        }
    }

    public override bool PurchaseEntity()
    {
        // The daily and one-time limits are checked here, before the base purchase logic.
        if(CanPurchaseAtLeastOnce() && CanBePurchasedToday())
        {
            return base.PurchaseEntity();
        }
        return false;
    }

    public override void PurchasedEntity(double amount)
	{

        Currency currentCurrency = GetCurrencyManager().FindCurrencyByID(rewardType);
        // The limits and the cost step are recorded before the reward is given, even when none of
        // the reward branches below matches.
        SetPurchasedOnce();
        SetPurchasedToday();
        SetIncreaseCost();
        // The reward branches are tried in order: the offer wall, a currency matching rewardType,
        // rewardEntity, then the reset screen. Only the first match runs.
        if (rewardType == ResourceID.TapJoy)
        {
            GetAdvertManager().ShowTapJoyOfferWall();
        }else if(currentCurrency != null)
        {
            currentCurrency.PurchasedEntity(GetRewardAmount());

            if (showCurrencyConfirmation)
            {
                GetUIManager().ShowConfirmMessage(this, ConfirmUIID.GainedCurrency);
            }
        }else if(rewardEntity != null)
        {
            rewardEntity.PurchasedEntity(GetRewardAmount());
        }else if (rewardType == ResourceID.Reset)
        {
            GetUIManager().ShowPrestigeUI();
        }


       
    }
}
