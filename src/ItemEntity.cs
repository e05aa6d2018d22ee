/*
 * A relic item: a research entity with a rarity and an alien flag. Buying one refreshes
 * achievements, all bonus values and the relic leaderboard, and alien items also show an unlock
 * message.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemEntity : ResearchEntity
{
	public Rarity rarity;
    public bool alien = false;

    public bool IsAlien()
    {
        return alien;
    }

	public Rarity GetRarity()
	{
		return rarity;
	}

    public override void OnPurchased()
    {
        GetGameManager().CheckForAchievements();
        GetResearchManager().UpdateAllBonusValues();
        GetAchievementManager().ReportRelicLeaderboard();

        if(IsAlien())
        {
            GetUIManager().ShowConfirmMessage(this, ConfirmUIID.EntityUnlocked);
        }
    }

    public void CheckForAchievements()
    {
        GetResearchManager().CheckForAchievements();
    }

    /// <summary>
    /// Level 0 means locked, so bonusAmount holds one more entry than the top level: a length of 6
    /// allows levels 1 to 5.
    /// </summary>
    public override int GetMaxLevel()
    {
        return bonusAmount.Length-1;
    }
    public override string GetLevelText()
    {
        // The max check comes first, so a maxed item never reads Locked.
        if(IsEntityMaxLevel())
        {
            return "Maxed";
        }
        if (GetLevel() == 0)
        {
            return "Locked";
        }

        return "Level " + GetLevel();
    }

}
