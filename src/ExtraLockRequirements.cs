/*
 * Evaluates one configurable unlock condition chosen by lockRequirement, reading building, city,
 * achievement, currency, entourage or tutorial state from the game's managers. entityID, cityID
 * and value are parameters that only some requirement kinds read. IsUnlocked returns true only
 * from an explicit match; any kind not handled, and any lookup that returns null, falls through to
 * false.
 */
using UnityEngine;

public class ExtraLockRequirements : GameClass
{
    public LockRequirement lockRequirement;
    public CityID cityID;
    public EntityID entityID;
    public int value;

    /// <summary>
    /// Example: with BuildingLevel, value 5 and the building at level 5, the &gt;= test passes. At
    /// level 4, or when no building has entityID, the result is false.
    /// </summary>
    public bool IsUnlocked()
    {
        if(lockRequirement == LockRequirement.BuildingLevel)
        {
            BuildingEntity buildingEntity = GetBuildingManager().FindBuildingById(entityID);

            if(buildingEntity != null)
            {
                if(buildingEntity.GetLevel() >= value)
                {
                    return true;
                }
            }
        } 
        else if(lockRequirement == LockRequirement.AnyAchievements)
        {
            // Claimed and unclaimed achievements both count, so a single earned but unclaimed
            // achievement is enough to unlock.
            if(GetAchievementManager().GetNumberOfClaimedAchievements() > 0)
            {
                return true;
            }
            else if (GetAchievementManager().GetNumberOfUnclaimedAchievements() > 0)
            {
                return true;
            }
        }
        else if(lockRequirement == LockRequirement.BuildingCutsceneRevert)
        {
            BuildingEntity buildingEntity = GetBuildingManager().FindBuildingById(entityID);

            if(buildingEntity != null)
            {
                // The inverse of BuildingCutscene: true once the building no longer needs its
                // cutscene. Both kinds give false when the building is missing.
                if(buildingEntity.ShouldPlayBuildingCutscene())
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        else if(lockRequirement == LockRequirement.BuildingCutscene)
        {
            BuildingEntity buildingEntity = GetBuildingManager().FindBuildingById(entityID);

            if (buildingEntity != null)
            {
                if (buildingEntity.ShouldPlayBuildingCutscene())
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        else if(lockRequirement == LockRequirement.BuildingUnlocked || lockRequirement == LockRequirement.BuildingNotUnlocked)
        {
            BuildingEntity buildingEntity = GetBuildingManager().FindBuildingById(entityID);

            // One lookup serves both kinds: a travellable building satisfies BuildingUnlocked, and
            // a non-travellable one satisfies BuildingNotUnlocked. A missing building fails both,
            // so BuildingNotUnlocked is not the plain negation of BuildingUnlocked.
            if (buildingEntity != null)
            {
                if(buildingEntity.IsCurrentlyTravellable())
                {
                    if(lockRequirement == LockRequirement.BuildingUnlocked)
                    {
                        return true;
                    }
                }
                else
                {
                    if (lockRequirement == LockRequirement.BuildingNotUnlocked)
                    {
                        return true;
                    }
                }
            }
        }
        else if(lockRequirement == LockRequirement.CityRequirement)
        {
            City city = GetBuildingManager().FindCityByID(cityID);

            if(city != null)
            {
                if(city.IsCityComplete())
                {
                    return true;
                }
            }
        }
        else if(lockRequirement == LockRequirement.PrestigeRequirement)
        {
            // Compares the prestige count with value; with value 3, a prestige count of 3 or more
            // unlocks.
            if(GetCurrencyManager().GetPrestigeNumber().GetCurrencyAmount() >= value)
            {
                return true;
            }
            return false;
        }
        else if(lockRequirement == LockRequirement.EntourageUnlocked)
        {
            Entourage entourage = GetEntourageManager().FindEntourageByID(entityID);

            if(entourage != null)
            {
                if(entourage.IsUnlocked())
                {
                    Debug.Log(entourage);
                    return true;
                }
            }
        }
        else if(lockRequirement == LockRequirement.TournamentStarted)
        {
            // Unlocks once the tutorial registered under the name "Tournament" is complete.
            if(GetConversationManager().IsTutorialComplete("Tournament"))
            {
                return true;
            }
        }
        else if (lockRequirement == LockRequirement.None)
        {
            return true;
        }

        return false;
    }
}
