/*
 * Drives a gold-producing building. After Initialize, a coroutine pays out GetGoldPerSec once a
 * second while the building is upgraded, not in a revolution and not in time warp. TapBuilding
 * pays GetGoldPerTap and has a chance of a tenfold critical. Both rates start from
 * GetGoldFromBuilding, which reads baseGoldPerTap by level and applies the villager and empower
 * multipliers, then add bonus percentages and the temporary boosts. Coin effects and the coin
 * display fire only when this building is the active one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GoldGenBuildingEntity : BuildingEntity
{
    /// <summary>
    /// Indexed by building level, so it needs an entry for every level passed to the rate methods.
    /// </summary>
    public double[] baseGoldPerTap;
    public double villagerInitialCost;

    public override void OnCutsceneComplete()
    {
        // Finishing the bank's cutscene unlocks the queen in the entourage; for any other building
        // this does nothing.
        if(entityID == EntityID.BuildingBank)
        {
            GetEntourageManager().GetQueen().UnlockEntity();
        }
    }

    public override bool IsQuestable()
    {
        return true;
    }

    public override string GetCategoryText()
    {
        if(GetLevel() == 0)
        {
            return "This building has not been revolutionized. It produces only a little gold.";
        }
        return "This is a gold generating building. It generates gold every second and every tap.";
    }
    
    public override string GetUpgradeDesc()
    {
        return "Revolutionize to hugely increase gold generation.";
    }

    public override void Initialize(int number, City newLinkedCity)
    {
        base.Initialize(number, newLinkedCity);
        StartCoroutine(StartCoreIEnumerator());
        if(initialVillager != null)
        {
            initialVillager.Initialize(this);
        }
        if(laterVillager != null)
        {
            laterVillager.Initialize(this);
        }

    }

    IEnumerator StartCoreIEnumerator()
    {
        // A random delay of 0 to 1 second staggers the first tick, so buildings initialized
        // together don't all pay out in the same frame.
        yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 1f));
        StartCoroutine(CoreIEnumerator());

    }

    IEnumerator CoreIEnumerator()
    {
        // Each tick waits one second and pays only when interruptions are allowed, the building is
        // above level 0, it is not in a revolution and not in time warp. It then starts a fresh
        // coroutine for the next tick, whether or not it paid.
        yield return new WaitForSeconds(1);

        if(GetUIManager().AllowInterruption() && GetLevel() > 0 && !InRevolution() && !GetBuildingManager().InTimeWarp())
        {
            double goldAmount = GetGoldPerSec(GetLevel(), true);
            GetCurrencyManager().GetGold().AddCurrencyAmount(goldAmount);

            // The gold is added in any case; the coin display and coin effect appear only for the
            // building currently shown.
            if(GetActiveBuilding().GetEntityID() == GetEntityID())
            {
                GetUIManager().ShowCoinDisplay(ConvertNumberToNiceNumber(goldAmount));
                GetVillager().FireCoin();
            }
            if(animator != null)
            {
                animator.SetTrigger("Grow");
            }
            
        }
        StartCoroutine(CoreIEnumerator());
    }

    public override bool OtherBuildingCompletedChecks()
    {
        return DoesBuildingPassLevelChecks();
    }


    public override void TapBuilding()
    {
        if(InRevolution())
        {
            return;
        }

        if (!IsCombatEncounterComplete())
        {
            return;
        }

        if(!GetUIManager().AllowInterruption())
        {
            return;
        }
        double goldAmount = GetGoldPerTap(GetLevel(), true);
        float randomChance = UnityEngine.Random.Range(0f, 100f);
        bool goldCrit = false;
        // randomChance lies in [0,100), so the crit chance is 1 percent plus the BonusCriticalGold
        // value in percentage points: a bonus of 4 gives 5 percent. A crit multiplies the gold by
        // 10 and fires ten coins instead of one.
        if(randomChance < (1 + GetBonus(BonusID.BonusCriticalGold) ))
        {
            goldCrit = true;
            goldAmount *= 10;
        }

        GetCurrencyManager().GetGold().AddCurrencyAmount(goldAmount);

        if(GetActiveBuilding().GetEntityID() == GetEntityID())
        {
            if(goldCrit)
            {
                for(int i = 0; i < 10; i++){
                    GetVillager().FireCoin();
                }
            }else
            {
                GetVillager().FireCoin();
            }
            
            GetUIManager().ShowCoinDisplay(ConvertNumberToNiceNumber(goldAmount));
            if (animator != null)
            {
                animator.SetTrigger("Grow");
            }
            // Taps are counted only when this building is the active one.
            GetCurrencyManager().RegisterATap();
        }

        // Tutorial steps for the level-0 cottage: at 50 gold the tap tutorial advances, and at 100
        // the upgrade tutorial starts. Both checks run again on every qualifying tap.
        if (entityID == EntityID.BuildingCottage && GetLevel() == 0)
        {
            if (GetCurrencyManager().GetGold().GetCurrencyAmount() >= 50)
            {
                GetTutorialTextManager().ProgressTutorial(TutorialTextID.TapToEarnGold);
            }

            if (GetCurrencyManager().GetGold().GetCurrencyAmount() >= 100)
            {
                GetTutorialTextManager().StartTutorial(TutorialTextID.PressUpgrade);
            }
        }

    }

    public double GetGoldFromBuilding(int level)
    {
        double goldAmount = baseGoldPerTap[level];

        // The villager modifier depends on the building's current level, not on the level
        // argument. A rate asked for another level still gets the modifier whenever the building
        // itself is upgraded.
        if(GetLevel() > 0)
        {
            if(GetVillager() != null)
            {
                goldAmount *= GetVillager().GetVillagerModifier();
            }
        }

        // An empower entity at level 1 or above doubles the base amount.
        if(empowerEntity != null)
        {
            if(empowerEntity.GetLevel() >= 1)
            {
                goldAmount *= 2;
            }
        }
        return goldAmount;
    }

    public override bool ShowVillagerPanel()
    {
        if(GetLevel() > 0)
        {
            return true;
        }
        return false;
    }

    public double GetGoldPerSec(int level, bool countTempBonus)
    {
        // The per-second rate is five times the per-tap base. Example: base 10 with villager
        // modifier 2 gives 20, times 5 is 100. Bonuses of 0.2 and 0.3 make the multiplier 1.5, and
        // double mode adds 0.5 to reach 2.0, giving 200. A positive boost balance doubles that to
        // 400.
        double goldAmount = GetGoldFromBuilding(level) * 5;
        
        double bonusMulti = 1;
        bool goldBlitz = false;

        bonusMulti += GetBonus(BonusID.BonusGoldPerSec);
        bonusMulti += GetBonus(BonusID.BonusGold);

        if (countTempBonus)
        {
            if (GetCurrencyManager().GetFiftyPercentGoldBoost().GetCurrencyAmount() > 0)
            {
                goldBlitz = true;
            }

            if (GetCurrencyManager().IsInDoubleMode())
            {
                bonusMulti += .5f;
            }
        }
       
        // Bonuses add into one multiplier rather than compounding; the boost doubling is applied
        // after it.
        goldAmount *= bonusMulti;

        if (goldBlitz)
        {
            goldAmount *= 2;
        }

        return goldAmount;
    }
    /// <summary>
    /// Works like GetGoldPerSec without the factor of five, using the per-tap bonus in place of the
    /// per-second one. With countTempBonus false, double mode and the boost are left out.
    /// </summary>
    public double GetGoldPerTap(int level, bool countTempBonus)
    {
        double goldAmount = GetGoldFromBuilding(level); 

        double bonusMulti = 1;
        bonusMulti += GetBonus(BonusID.BonusGoldPerTap);
        bonusMulti += GetBonus(BonusID.BonusGold);

        bool goldBlitz = false;

        if (countTempBonus)
        {
            if (GetCurrencyManager().IsInDoubleMode())
            {
                bonusMulti += .5f;
            }
            if (GetCurrencyManager().GetFiftyPercentGoldBoost().GetCurrencyAmount() > 0)
            {
                goldBlitz = true;
            }
        }

        goldAmount *= bonusMulti;
        if (goldBlitz)
        {
            goldAmount *= 2;
        }

        return goldAmount;
    }

    public override void ResetEntity()
    {
        if(laterVillager != null)
        {
            // The later villager's level is cleared before the base reset runs.
            laterVillager.SetVillagerLevel(0);
        }
        base.ResetEntity();
    }
    
    public override bool ShowGoldGenConfirm()
    {
        return true;
    }
}
