/*
 * Picks, stores and tracks a single active player quest. Every quest field (ID, goal, progress,
 * target building ID) lives in the save manager under fixed keys, so getters always read the saved
 * value and setters write it at once. Only the target building is cached, in questBuilding, and
 * that cache is refreshed whenever the target ID is set and on initialization. Other systems
 * report progress through ProgressQuest, and SetNewQuest picks the next quest using a fixed
 * priority of Play* checks. ClaimQuestReward closes a finished quest, rolls a new one and
 * refreshes the quest UI.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class QuestManager : Manager
{
    public Sprite goldIcon;
    public Sprite raidIcon;

    /// <summary>
    /// Cached building for the saved target ID. Names, descriptions and icons for reach, max and
    /// villager quests dereference it, so it must be non-null for those quest types.
    /// </summary>
    public BuildingEntity questBuilding;

    public BuildingEntity GetQuestBuilding()
    {
        return questBuilding;
    }

    /// <summary>
    /// On reset a fresh quest is rolled, and SetNewQuest zeroes the saved progress.
    /// </summary>
    public override void ResetManager()
    {
        SetNewQuest();
    }

    public override void InitializeManager()
    {
        // The cache is rebuilt from the saved target ID first, because the quest text and icon
        // lookups read it.
        questBuilding = GetBuildingManager().FindBuildingById(
            (EntityID)GetEntityTargetID());

        // A QuestID of 0 is treated as no quest stored yet, so play begins with the fixed starter
        // quest rather than a rolled one.
        if (GetQuestID() == (int)QuestID.None)
        {
            StartDefaultQuest();
        }
    }

    public void StartDefaultQuest()
    {
        // The starter quest is written directly, without SetNewQuest, so saved progress is not
        // zeroed here; setting the target ID also refreshes the cache.
        SetQuestID((int)QuestID.ReachBuilding);
        SetQuestGoal(1);
        SetEntityTargetID((int)EntityID.BuildingWeavers);
    }

    /// <summary>
    /// Qualifies only when the building returned for -1 has a gold-generating part and its villager
    /// is below level 15: a level-14 villager qualifies, a level-15 one does not.
    /// </summary>
    public bool PlayVillagerQuest()
    {
        var buildingEntity = GetBuildingManager().GetNextQuestableBuilding(-1);

        if (buildingEntity == null)
        {
            return false;
        }

        if (buildingEntity.GetGoldGenBuilding() == null)
        {
            return false;
        }

        if (buildingEntity.GetGoldGenBuilding().GetVillager().GetVillagerLevel() < 15)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// SetNewQuest checks this first, so once the wall building is unlocked every new quest is a
    /// raid quest.
    /// </summary>
    public bool PlayRaidQuest()
    {
        if (!GetBuildingManager().FindBuildingById(EntityID.BuildingWall).IsUnlocked())
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Needs a building from query 2, then passes on a coin flip: Random.Range(0, 2) returns 0 or 1
    /// with equal chance.
    /// </summary>
    public bool PlayReachQuest()
    {
        if (GetBuildingManager().GetNextQuestableBuilding(2) == null)
        {
            return false;
        }

        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Eligible only for a gold-generating building at level 1 or below, and then only on a 50%
    /// roll.
    /// </summary>
    public bool PlayUpgradeQuest()
    {
        var buildingEntity = GetBuildingManager().GetNextQuestableBuilding(0);

        if (buildingEntity == null)
        {
            return false;
        }

        if (buildingEntity.GetGoldGenBuilding() == null)
        {
            return false;
        }

        if (buildingEntity.GetLevel() <= 1 && UnityEngine.Random.Range(0, 2) == 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Base 25 plus the quest-reward bonus; a bonus of 10 gives 35.
    /// </summary>
    public double GetQuestRewardAmount()
    {
        return 25 + GetBonus(BonusID.BonusQuestReward);
    }

    /// <summary>
    /// Does nothing unless complete. It counts the completion and rolls the next quest before
    /// refreshing the UI, so the panel shows the new quest rather than the claimed one.
    /// </summary>
    public void ClaimQuestReward()
    {
        if (IsQuestComplete())
        {
            GetCurrencyManager().GetQuestCompleteNumber().AddCurrencyAmount(1);

            SetQuestID((int)QuestID.None);
            SetNewQuest();

            GetUIManager().questUI.AnimatePanelMoving();
            GetUIManager().questUI.UpdatePanel();

            IncreaseScore(2500);
        }
    }

    public void ProgressQuest(
        QuestID questIDToCheck,
        double amount,
        GameEntity entityToCheck,
        bool additive = false)
    {
        // Reports for any other quest type are dropped.
        if ((int)questIDToCheck == GetQuestID())
        {
            // A null entity skips the building check (raid and gold reports). Otherwise the report
            // must come from the quest's target building.
            if (entityToCheck != null && entityToCheck.GetEntityID() != GetQuestBuilding().GetEntityID())
            {
                return;
            }

            // Completion is sampled before the update, so the popup fires only on the change from
            // incomplete to complete and not on every later report.
            var wasComplete = IsQuestComplete();
            if (additive)
            {
                SetQuestCurrent(GetQuestCurrent() + amount);
            }
            else
            {
                // Non-additive reports overwrite progress with amount + 1, the same offset
                // SetVillagerQuest uses: a report of 19 stores 20, which meets a goal of 20.
                SetQuestCurrent(amount + 1);
            }

            if (IsQuestComplete() && wasComplete == false)
            {
                GetUIManager().questUI.UpdatePanel();
                GetUIManager().coreUI.ShowQuestCompletePanel(GetQuestIcon(), true);
                GetUIManager().coreUI.CheckUnlockableButtons();
            }
        }
    }

    /// <summary>
    /// Progress equal to the goal counts as complete, and additive progress may go past the goal.
    /// </summary>
    public bool IsQuestComplete()
    {
        if (GetQuestCurrent() >= GetQuestGoal())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// NoQuest or unknown IDs yield null. MaxBuilding uses the last sprite in the building's icon
    /// array, so that array must not be empty.
    /// </summary>
    public Sprite GetQuestIcon()
    {
        switch ((QuestID)GetQuestID())
        {
            case QuestID.RaidNumber:
                return raidIcon;
            case QuestID.EarnGold:
                return goldIcon;
            case QuestID.ReachBuilding:
                return GetQuestBuilding().GetEntityIcon();
            case QuestID.MaxBuilding:
                return GetQuestBuilding().entityIcon[GetQuestBuilding().entityIcon.Length - 1];
            case QuestID.LevelUpVillager:
                return GetQuestBuilding().GetVillager().GetVillagerIcon();
        }

        return null;
    }

    /// <summary>
    /// A complete quest shows a fixed claim title whatever its type. Otherwise the title is built
    /// from the goal or the target building.
    /// </summary>
    public string GetQuestName()
    {
        if (IsQuestComplete())
        {
            return "Pledge Complete!";
        }

        switch ((QuestID)GetQuestID())
        {
            case QuestID.EarnGold:
                return "Earn " + ConvertNumberToNiceNumber(GetQuestGoal()) + " gold";
            case QuestID.ReachBuilding:
                return "Revolutionize the " + GetQuestBuilding().GetEntityName();
            case QuestID.MaxBuilding:
                return "Max out the " + GetQuestBuilding().GetEntityName();
            case QuestID.RaidNumber:
                return "Complete a raid";
            case QuestID.LevelUpVillager:
                return "Get " + GetQuestBuilding().GetVillager().GetVillagerName() 
                    + " to level " + ConvertNumberToNiceNumber(GetQuestGoal());
        }

        return null;
    }

    public string GetQuestDesc()
    {
        if (IsQuestComplete())
        {
            return "A great success for our kingdom. Claim your reward.";
        }

        switch ((QuestID)GetQuestID())
        {
            case QuestID.EarnGold:
                return ConvertNumberToNiceNumber(GetQuestCurrent()) 
                    + " of " + ConvertNumberToNiceNumber(GetQuestGoal()) + " gold earned.";
            case QuestID.ReachBuilding:
                return "Reach and revolutionize the " + GetQuestBuilding().GetEntityName() + ".";
            case QuestID.MaxBuilding:
                if (GetQuestBuilding().GetLevel() == 0)
                {
                    return "The " + GetQuestBuilding().GetEntityName() + " is not yet levelled up.";
                }

                return "The " + GetQuestBuilding().GetEntityName() + " is currently level " + GetQuestBuilding().GetLevel() + ".";
            case QuestID.RaidNumber:
                return ConvertNumberToNiceNumber(GetQuestCurrent()) + " of " + ConvertNumberToNiceNumber(GetQuestGoal()) + " raids completed.";
            case QuestID.LevelUpVillager:
                return "" + ConvertNumberToNiceNumber(GetQuestCurrent()) + " of " + ConvertNumberToNiceNumber(GetQuestGoal()) + " levels gained.";
        }

        return null;
    }

    /// <summary>
    /// Progress is zeroed, then the first eligible type wins in this order: raid, max, reach,
    /// villager. Gold is the fallback and always applies. Because the max and reach checks are
    /// random, repeated calls can pick different types.
    /// </summary>
    public void SetNewQuest()
    {
        SetQuestID((int)QuestID.None);

        if (GetQuestID() == (int)QuestID.None)
        {
            SetQuestCurrent(0);
            if (PlayRaidQuest())
            {
                SetQuestID((int)QuestID.RaidNumber);
                SetRaidQuest();
            }
            else if (PlayUpgradeQuest())
            {
                SetQuestID((int)QuestID.MaxBuilding);
                SetMaxQuest();
            }
            else if (PlayReachQuest())
            {
                SetQuestID((int)QuestID.ReachBuilding);
                SetReachQuest();
            }
            else if (PlayVillagerQuest())
            {
                SetQuestID((int)QuestID.LevelUpVillager);
                SetVillagerQuest();
            }
            else
            {
                SetQuestID((int)QuestID.EarnGold);
                SetGoldQuest();
            }
        }
    }

    /// <summary>
    /// Goal 1. The target comes from query 1 or 2 on a coin flip, so it can differ from the
    /// building PlayReachQuest checked with 2.
    /// </summary>
    private void SetReachQuest()
    {
        SetQuestGoal(1);
        var offset = 1;
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            offset = 2;
        }
        
        SetEntityTargetID((int)GetBuildingManager().GetNextQuestableBuilding(offset).entityID);
    }

    /// <summary>
    /// The goal scales with current income, at 5000 times gold per second: 12 gold/s gives a goal
    /// of 60,000.
    /// </summary>
    private void SetGoldQuest()
    {
        SetQuestGoal(5000 * GetBuildingManager().GetGoldPerSec(false));
    }

    private void SetRaidQuest()
    {
        SetQuestGoal(1);
    }

    /// <summary>
    /// The target must be set first so GetQuestBuilding returns the new building. Progress starts
    /// at villager level + 1 against a goal of 20, so a level-14 villager starts at 15 of 20.
    /// </summary>
    private void SetVillagerQuest()
    {
        SetEntityTargetID((int)GetBuildingManager().GetNextQuestableBuilding(-1).entityID);

        var villagerLevel = GetQuestBuilding()
            .GetVillager().
            GetVillagerLevel();
        
        SetQuestCurrent(villagerLevel + 1);

        SetQuestGoal(20);
    }

    /// <summary>
    /// Goal 1, targeting the same query-0 building that PlayUpgradeQuest checked.
    /// </summary>
    private void SetMaxQuest()
    {
        SetQuestGoal(1);
        SetEntityTargetID((int)GetBuildingManager().GetNextQuestableBuilding(0).entityID);
    }

    /// <summary>
    /// Each setter persists at once. The ID and target are stored as ints, the goal and progress as
    /// doubles.
    /// </summary>
    public void SetQuestID(int amount)
    {
        GetSaveManager().SaveData("QuestID", amount);
    }

    public int GetQuestID()
    {
        return GetSaveManager().GetSaveData("QuestID");
    }

    /// <summary>
    /// Writing the ID also refreshes the cache, so questBuilding always follows the saved target.
    /// </summary>
    public void SetEntityTargetID(int amount)
    {
        GetSaveManager().SaveData("QuestEntityID", amount);
        questBuilding = GetBuildingManager().FindBuildingById(
            (EntityID)GetEntityTargetID());
    }

    public int GetEntityTargetID()
    {
        return GetSaveManager().GetSaveData("QuestEntityID");
    }

    public void SetQuestGoal(double amount)
    {
        GetSaveManager().SaveDataDouble("QuestGoal", amount);
    }

    public double GetQuestGoal()
    {
        return GetSaveManager().GetSaveDataDouble("QuestGoal");
    }

    public void SetQuestCurrent(double amount)
    {
        GetSaveManager().SaveDataDouble("QuestCurrent", amount);
    }

    public double GetQuestCurrent()
    {
        return GetSaveManager().GetSaveDataDouble("QuestCurrent");
    }
}
