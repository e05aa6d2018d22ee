/*
 * Tracks one multi-level achievement whose progress counter lives in save data rather than in a
 * field. Each level has its own goal, gem reward and Play Games achievement string, selected by
 * the inherited level. Progress arrives through SetAchievementProgress or
 * IncreaseAchievementProgress, and CheckAchievementGoal compares it with GetCostAmount.
 * ClaimAchievement then pays gems, advances the level and asks the manager to recount.
 */
using UnityEngine;

public class Achievement : GameEntity {
	/// <summary>
	/// One entry per level, so this array's length is the number of levels reported by GetMaxLevel.
	/// </summary>
	public double[] rewardAmount;
	public AchievementType achievementType;
	public string achievementID;
	/// <summary>
	/// Indexed by the current level, so each level unlocks its own Play Games achievement.
	/// </summary>
	public string[] achievementIDGooglePlay;
	public EntityID buildingEntityID;
	public GameEntity linkedEntity;
	public bool isAdditive;

	// Icon for the current level, capped at the last icon
	public override Sprite GetEntityIcon() {
		// Example: with 3 icons and level 5 the last icon (index 2) is returned; with no icons the
		// result is null.
		if(entityIcon.Length > 0 && GetLevel() >= entityIcon.Length) {
			return entityIcon[entityIcon.Length-1];
		}
		if(entityIcon.Length > 0) {
			return entityIcon[GetLevel()];
		}
		return null;
	}

	// The goal to reach for the current level
	public override double GetCostAmount() {
		double goal = 0d;
		// A finished achievement reports its last cost. Otherwise a set building ID, then a linked
		// entity, supplies the goal through GetMaxLevelForAchievements. Only the remaining case
		// reads costAmount by level.
		if(IsEntityMaxLevel()) {
			goal = costAmount[costAmount.Length-1];
		} else if(buildingEntityID != EntityID.None) {
			goal = GetBuildingManager().FindBuildingById(buildingEntityID).GetMaxLevelForAchievements();
		} else if(linkedEntity != null) {
			goal = linkedEntity.GetMaxLevelForAchievements();
		} else {
			goal = costAmount[GetLevel()];
		}
		return goal;
	}

	public string GetAchievementString() {
		return achievementIDGooglePlay[GetLevel()];
	}

	public ResourceID GetRewardType() {
		return GetCurrencyManager().GetGems().resourceID;
	}

	public override int GetMaxLevel() {
		return rewardAmount.Length;
	}

	public override string GetEntityDesc() {
		if(IsEntityMaxLevel()) {
			return "This milestone has been completed.";
		}
		// The goal is met but not yet claimed, so a claim prompt replaces the progress text.
		if(CheckAchievementGoal()) {
			return "Claim this reward.";
		}

		double goal = GetCostAmount();
		string progress = ConvertNumberToNiceNumber(GetAchievementProgress());
		string target = ConvertNumberToNiceNumber(goal);

		switch(achievementType) {
			case AchievementType.AchievementKillEnemies:
				return "Killed "+progress+" of "+target+" enemies.";
			case AchievementType.AchievementGold:
				return "Gathered "+progress+" of "+target+" gold.";
			case AchievementType.AchievementCityComplete:
				return "Conquer City "+target+".";
			case AchievementType.AchievementDragon:
				return "Summon the dragon "+target+" times. ("+progress+" so far)";
			case AchievementType.AchievementGamble:
				return "Gamble at the gambling hall "+target+" times. ("+progress+" so far)";
			case AchievementType.AchievementItemLevels:
				return "Maxed "+progress+" of "+target+" items.";
			case AchievementType.AchievementItemNumber:
				return "Unlocked "+progress+" of "+target+" items.";
			case AchievementType.AchievementMaxResearch:
				return "Max out the "+linkedEntity.GetEntityName()+"'s level. (Level "+progress+"/"+target+")";
			case AchievementType.AchievementMaxResearchBuilding:
				return "Max out all of "+GetBuildingManager().FindBuildingById(buildingEntityID).GetEntityName()+"'s research. (Level "+progress+"/"+target+")";
			case AchievementType.AchievementMaxSpells:
				return "Maxed out "+progress+" of "+target+" spells.";
			case AchievementType.AchievementRaidNumbers:
				return "Raid the Orcs "+target+" times. ("+progress+" so far)";
			case AchievementType.AchivementChests:
				return "Opened "+progress+" of "+target+" chests.";
			case AchievementType.AchievementRevolutionNumber:
				return "Fled from "+progress+" of "+target+" revolutions.";
			case AchievementType.AchievementTotalControl:
				return "Gained "+progress+"% of "+target+"% Domination.";
			default:
				return string.Empty;
		}
	}

	public double GetRewardAmount() {
		// Example: with rewardAmount {5,10,20} and level 1 this returns 10; at level 3 it returns
		// 0 instead of indexing past the end.
		if(IsEntityMaxLevel()) {
			return 0d;
		}
		return rewardAmount[GetLevel()];
	}

	public double GetAchievementProgress() {
		// Progress is read and written through save data keyed by entityID, so it persists between
		// sessions and every accessor below shares it.
		return GetSaveManager().GetSaveDataDouble("Achievement"+entityID+"Progress");
	}

	public void SetAchievementProgress(double amount) {
		GetSaveManager().SaveDataDouble("Achievement"+entityID+"Progress",amount);
	}

	public void IncreaseAchievementProgress(double amount) {
		// Read-modify-write on the saved value, used for additive achievements.
		SetAchievementProgress(GetAchievementProgress()+amount);
	}

	// Has the goal for the current level been reached
	public bool CheckAchievementGoal() {
		if(GetLevel() > costAmount.Length) {
			return false;
		}
		// Example: costAmount {10,50,200}, level 1 and saved progress 60 give a goal of 50, so
		// this returns true until a claim raises the level to 2 and the goal to 200.
		if(!IsEntityMaxLevel() && GetAchievementProgress() >= GetCostAmount()) {
			return true;
		}
		return false;
	}

	// Give the gem reward and move on to the next level
	public void ClaimAchievement() {
		if(!IsEntityMaxLevel() && CheckAchievementGoal()) {
			GetCurrencyManager().GetGems().AddCurrencyAmount(GetRewardAmount());
			// The level rises only after the gems are added. The manager recount that follows
			// updates the unclaimed count and UI buttons for the new goal.
			SetLevel(GetLevel()+1);
			GetAchievementManager().CheckAchievements();
		}
	}

	public override bool IsEntityMaxLevel() {
		// Levels are zero-based indexes into the per-level arrays, so level == rewardAmount.Length
		// means every level is done.
		if(GetLevel() >= GetMaxLevel()) {
			return true;
		}
		return false;
	}
}
