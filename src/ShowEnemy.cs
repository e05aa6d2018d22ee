/*
 * Decides which enemy, if any, stands on a building by checking three slots in priority order. The
 * cutscene enemy wins while the building's cutscene should play, then the combat enemy while its
 * encounter is incomplete, then the normal enemy while its lock requirement is absent or still
 * locked. Initialize must supply the building before any query.
 */
using UnityEngine;

public class ShowEnemy : GameClass {

	public EnemyToShow inCutsceneEnemyToShow;
	public bool			inCutsceneTeleports = false;
	public EnemyToShow inCombatEnemyToShow;
	public bool			inCombatTeleports = false;
	public EnemyToShow normalEnemyToShow;
	public bool 		normalTeleports = false;
	public ExtraLockRequirements normalLockRequirement;

	BuildingEntity buildingEntity;

	public EnemyToShow GetEnemyToShow(){
		if (inCutsceneEnemyToShow != EnemyToShow.None && buildingEntity.ShouldPlayBuildingCutscene()){
			return inCutsceneEnemyToShow;
		}

		if (inCombatEnemyToShow != EnemyToShow.None && !buildingEntity.IsCombatEncounterComplete()){
			return inCombatEnemyToShow;
		}

		if (normalEnemyToShow != EnemyToShow.None){
			if (normalLockRequirement == null){
				return normalEnemyToShow;
			} else if (!normalLockRequirement.IsUnlocked()){
				return normalEnemyToShow;
			}
		} 

		return EnemyToShow.None;
	}

	/// <summary>
	/// Returns the slot showing the given enemy: 1 for cutscene, 2 for combat, 3 for normal, 0 for
	/// none. An enemy type set in two active slots resolves to the earlier one, and passing None
	/// can match an unused slot, e.g. a None cutscene slot while the cutscene should play returns
	/// 1.
	/// </summary>
	public int WheresEnemyOnBuilding(EnemyToShow enemyToShow){
		if (enemyToShow == inCutsceneEnemyToShow && buildingEntity.ShouldPlayBuildingCutscene()){
			return 1;
		}
		
		if (enemyToShow == inCombatEnemyToShow && !buildingEntity.IsCombatEncounterComplete()){
			return 2;
		}
		
		if (enemyToShow == normalEnemyToShow) {
			if (normalLockRequirement == null){
				return 3;
			} else if (!normalLockRequirement.IsUnlocked()){
				return 3;
			}
		} 
		
		return 0;
	}

	/// <summary>
	/// Uses the teleport flag of whichever slot WheresEnemyOnBuilding picks, and false when it
	/// picks none.
	/// </summary>
	public bool ShouldTeleportEnemy(EnemyToShow enemyToShow){
		switch (WheresEnemyOnBuilding(enemyToShow)){
			case 1:
				return inCutsceneTeleports;
			case 2:
				return inCombatTeleports;
			case 3:
				return normalTeleports;
		}
		return false;
	}

	public bool IsEnemyOnBuilding(EnemyToShow enemyToShow){
		if (WheresEnemyOnBuilding(enemyToShow) == 0){
			return false;
		} else {
			return true;
		}
	}

	public void Initialize(BuildingEntity newBuildingEntity){
		buildingEntity = newBuildingEntity;
	}
}
