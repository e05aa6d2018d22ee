/*
 * Drives the wall through three levels. At level 0 it is bought as a normal building; at level 1 a
 * war confirm moves it to level 2. At level 2 a new war resets the wasteland, but only once the
 * wasteland reward building is at max level. PurchasedEntity, OnPurchased, PressCoreButton,
 * ShowChoicePanel and GetCostAmount all branch on the level, so changing one step means checking
 * the others.
 */
using UnityEngine;

public class WallBuilding : BuildingEntity
{
    public Wasteland wasteLand;
    public double[] warCost;

    public override string GetLevelText()
    {
        if(GetLevel() == 0)
        {
            return base.GetLevelText();
        }
        return "Maxed";
    }

    /// <summary>
    /// The choice panel stays hidden before the wall is built, shows while a first war can start,
    /// and at level 2 shows only once the reward building is maxed.
    /// </summary>
    public override bool ShowChoicePanel()
    {
        if(GetLevel() == 0)
        {
            return false;
        }
        else if(GetLevel() == 1)
        {
            return true;
        }
        else
        {
            if(GetBuildingManager().GetWastelandRewardBuilding().IsEntityMaxLevel() == true)
            {
                return true;
            }
        }
        return false;
    }

    public override bool IsEntityMaxLevel()
    {
        // The wall never reports max level, so it stays open for further war purchases after it is
        // built.
        return false;
    }

    public override void PressCoreButton()
    {
        if(GetLevel() == 0)
        {
            GetUIManager().ShowConfirmMessage(GetActiveBuilding(), ConfirmUIID.UpgradeEntity);
        }
        else
        {
            GetUIManager().ShowConfirmMessage(this, ConfirmUIID.War);
        }
        
    }
    public void StartWar()
    {
        if (GetLevel() == 1)
        {
            SetLevel(2);
        }
        else if(GetLevel() == 2 && GetBuildingManager().GetWastelandRewardBuilding().IsEntityMaxLevel() == true)
        {
            wasteLand.ResetWasteland();
        }
    }
    public override void PurchasedEntity(double amount)
    {
        
        // Only the first purchase goes through the normal building path; every later purchase
        // starts or restarts the war.
        if (GetLevel() == 0)
        {
            base.PurchasedEntity(amount);
        }
        else
        {
            StartWar();
        }
    }
    public override void OnPurchased()
    {
        if (GetLevel() == 1)
        {
            base.OnPurchased();
        }
        else
        {
            // After a war purchase the active building is refreshed and the UI goes back to the
            // game view instead of running the base handling.
            GetActiveBuilding().UpdateEntity();
            GetUIManager().MoveToGameEntity();
        }
    }
    public override bool ShowBuildingUpgradePanel()
    {
        if (GetLevel() == 0)
        {
            return true;
        }
        return false;
    }

    public override string GetUpgradeName()
    {
        return "Start a New War?";
    }

    public override string GetUpgradeDesc()
    {
        return "Start a new war with the Orcs.";
    }

    public override bool OtherBuildingCompletedChecks()
    {
        // The wall only counts as completed from level 2, once the first war has begun.
        if(GetLevel() <= 1)
        {
            return false;
        }
        return true;
    }

    public override string GetCategoryText()
    {
        if(GetLevel() >= 1)
        {
            return "This building allows you to start campaigns against the Orcs.";
        }
        return base.GetCategoryText();
    }

    public override double GetCostAmount()
    {
        if (GetLevel() == 0)
        {
            // An unbuilt wall with no cost entries costs 0.
            if (costAmount.Length > 0)
            {
                return costAmount[GetLevel()];
            }
        }
        else
        {
            // War cost is indexed by orc rank and held at the last entry; rank 5 with three
            // entries uses warCost[2].
            if(GetCurrencyManager().GetOrcRank().GetCurrencyAmount() < warCost.Length)
            {
                return warCost[(int)GetCurrencyManager().GetOrcRank().GetCurrencyAmount()];
            }
            return warCost[warCost.Length - 1];
        }
        return 0;
    }
}
