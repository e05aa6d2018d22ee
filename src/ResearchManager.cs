/*
 * Aggregates research bonuses. Each ResearchHolder groups research entities and, when clearOnReset
 * is set, locks them all on reset. ResearchManager keeps one total per BonusID in bonusValues and
 * rebuilds it by zeroing the array and asking every holder to update its entities. Because
 * UpdateBonusValue adds rather than assigns, the totals are only correct after a full
 * clear-and-rebuild.
 */
using UnityEngine;

public class ResearchHolder : GameClass
{
    public ResearchEntity[] research;
    public bool clearOnReset;

    public bool GetClearOnReset()
    {
        return clearOnReset;
    }

    public void ResetResearchHolder()
    {
        if (GetClearOnReset())
        {
            for (int i = 0; i < research.Length; i++)
            {
                research[i].SetLevel((int)BonusStates.Locked);
            }
        }
    }

    public void UpdateBonusValues()
    {
        for (int i = 0; i < research.Length; i++)
        {
            research[i].UpdateBonusValues();
        }
    }

    public ResearchEntity GetResearchEntityByPosition(int position)
    {
        if (position >= research.Length)
        {
            return null;
        }

        return research[position];
    }

    /// <summary>
    /// Sums every entry with this bonus ID: entries of 5 and 3 give 8, and no match gives 0.
    /// </summary>
    public double GetResearchValue(BonusID bonusID)
    {
        double value = 0;
        for (int i = 0; i < research.Length; i++)
        {
            if(research[i].bonusID == bonusID)
            {
                value += research[i].GetBonusAmount();
            }
        }

        return value;
    }
}

public class ResearchManager : Manager
{
    public double[] bonusValues;
    public ResearchHolder[] researchHolders;
    public ResearchHolder itemHolder;

    /// <summary>
    /// Holders are reset before the rebuild so that locked research is counted at its reset level.
    /// </summary>
    public override void ResetManager()
    {
        for (int i = 0; i < researchHolders.Length; i++)
        {
            researchHolders[i].ResetResearchHolder();
        }

        UpdateAllBonusValues();
    }

    public override void InitializeManager()
    {
        base.InitializeManager();
        UpdateAllBonusValues();
    }

    public void ClearBonusValues()
    {
        for (int i = 0; i < bonusValues.Length; i++)
        {
            bonusValues[i] = 0;
        }
    }

    public void UpdateAllBonusValues()
    {
        ClearBonusValues();

        for (int i = 0; i < researchHolders.Length; i++)
        {
            researchHolders[i].UpdateBonusValues();
        }
    }

    /// <summary>
    /// bonusValues must be at least as long as the largest BonusID cast to int.
    /// </summary>
    public double GetBonusAmount(BonusID bonusID)
    {
        return bonusValues[(int)bonusID];
    }

    public void UpdateBonusValue(BonusID bonusID, double value)
    {
        bonusValues[(int)bonusID] += value;
    }

    public override void CheckForAchievements()
    {
        base.CheckForAchievements();
        GetAchievementManager().IncreaseAchievementValue(EntityID.AchievementItemCollector, 
            GetUIManager().itemUI.GetNumberOfUnlockedItems());

        GetAchievementManager().IncreaseAchievementValue(EntityID.AchievementMaxItem,
            GetUIManager().itemUI.GetNumberOfMaxItems());
    }
}
