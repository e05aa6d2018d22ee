/*
 * A research upgrade whose level indexes parallel arrays: costAmount sets the price and the level
 * cap, bonusAmount the bonus for the current level, and researchDesc the text. Each purchase
 * raises the level by one. OnPurchased then refreshes achievements and all bonus values, moves the
 * UI to the entity and adds its score.
 */
using UnityEngine;
using UnityEngine.UI;


public class ResearchEntity : GameEntity
{
    public string longDesc;
    public string[] researchDesc;
    public BonusID bonusID;
    public double[] bonusAmount;
    public ResourceID costType;

    public double score;

    public override string GetLongDesc()
    {
        return longDesc;
    }

    public override string GetNextEntityDesc()
    {
        // Past the end of the array the last description is used, so at the final levels the next
        // text repeats the last entry.
        if(GetLevel() + 1 >= researchDesc.Length)
        {
            return researchDesc[researchDesc.Length -1];
        }else
        {
            return researchDesc[GetLevel() + 1];
        }
        
    }

    public override string GetEntityDesc()
    {
        if (IsEntityMaxLevel())
        {
            return researchDesc[researchDesc.Length - 1];
        }
        return researchDesc[GetLevel()];
    }
    
    public override double GetCostAmount()
    {
        if (!IsEntityMaxLevel())
        {
            if (GetCostType() == ResourceID.Gold)
            {
                if (costAmount.Length > 0)
                {
                    // Gold costs are scaled by one plus the cheaper-research bonus: 1000 with a
                    // bonus of -0.2 costs 800. Other cost types use the raw value, clamped to the
                    // last entry.
                    return costAmount[GetLevel()] * (1 + GetBonus(BonusID.BonusCheaperResearch));
                }

            }else
            {
                if (costAmount.Length > 0)
                {
                    if(GetLevel() >= costAmount.Length)
                    {
                        return costAmount[costAmount.Length-1];
                    }
                    return costAmount[GetLevel()];
                }
            }
        }

        // Maxed research, or research with an empty cost array, costs 0.
        return 0;
    }

    public override ResourceID GetCostType()
    {
        return costType;
    }

    public virtual double GetBonusAmount()
    {
        // Level 0 gives no bonus. Otherwise the bonus is the entry at the current level, or the
        // last entry once maxed.
        if(GetLevel() > 0)
        {
            if (IsEntityMaxLevel())
            {
                return bonusAmount[bonusAmount.Length-1];
            }
            return bonusAmount[GetLevel()];
        }
        return 0;
    }

    public void UpdateBonusValues()
	{
         if (bonusID == BonusID.BonusUnrestPerBuilding)
        {
            Debug.Log(this);
        }
		GetResearchManager().UpdateBonusValue(bonusID, GetBonusAmount());
	}

	public override bool IsEntityMaxLevel()
	{
        if (GetLevel() >= GetMaxLevel())
        {
            return true;
        }
		return false;
	}

    public override int GetMaxLevel()
    {
        // The cap equals the number of costs, so costs [100, 200, 400] allow levels 0 to 3, and
        // level 3 is max.
        return costAmount.Length;
    }

    public override void PurchasedEntity(double amount)
	{
        // The amount argument is ignored; each purchase adds exactly one level.
        SetLevel(GetLevel() + 1);
    }
    
    public override bool ShowResearchConfirm()
    {
        return true;
    }

	public override void OnPurchased()
	{
		GetGameManager().CheckForAchievements();
		GetResearchManager().UpdateAllBonusValues();
		GetUIManager().MoveToGameEntity();

        IncreaseScore(score);

	}
}
