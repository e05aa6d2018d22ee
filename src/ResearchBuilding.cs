/*
 * A building that owns a fixed set of research entities. It exposes them as linked entities,
 * resets them along with itself, and reports their summed levels to the achievement named by
 * achievementID.
 */
using UnityEngine;

public class ResearchBuilding : BuildingEntity
{
    public ResearchEntity[] linkedResearch;
    public EntityID achievementID;

    public override bool IsQuestable()
    {
        return true;
    }

    public override int GetNumberOfLinkedEntities()
    {
        return linkedResearch.Length;
    }

    public override GameEntity GetLinkedEntity(int number)
    {
        // Indices at or past the end return null.
        if(number < linkedResearch.Length)
        {
            return linkedResearch[number];
        }
        return null;

    }

    public override bool OtherBuildingCompletedChecks()
    {
       return DoesBuildingPassLevelChecks();
    }

    public override void ResetEntity()
    {
        base.ResetEntity();

        for (int i = 0; i < linkedResearch.Length; i++)
        {
            linkedResearch[i].ResetEntity();
        }
    }

    public override string GetCategoryText()
    {
        return "This is a research building. Gain powerful boosts here.";
    }

    /// <summary>
    /// The achievement maximum is the sum of each linked research's max level, so three researches
    /// capped at 5 give 15. CalculateTotalResearchLevel sums current levels the same way for the
    /// value that gets reported.
    /// </summary>
    public override int GetMaxLevelForAchievements()
    {
        int level = 0;

        for (int i = 0; i < linkedResearch.Length; i++)
        {
            level += linkedResearch[i].GetMaxLevel();
        }

        return level;
    }

    public int CalculateTotalResearchLevel()
    {
        int researchLevel = 0;

        for (int i = 0; i < linkedResearch.Length; i++)
        {
            researchLevel += linkedResearch[i].GetLevel();
        }

        return researchLevel;
    }

    public override void CheckForAchievements()
    {
        base.CheckForAchievements();
        GetAchievementManager().IncreaseAchievementValue(achievementID, CalculateTotalResearchLevel());
    }

}
