/*
 * Coordinates every companion character, the wandering enemies and the timed enemy event around
 * the active building. MoveEntourage works out an offset for each character from the building
 * state (cutscene, combat, time warp) and passes it to each character's own MoveEntourage.
 * UpdateEnemies binds each enemy to the building that hosts it, or sends it away. ActionPerSecond
 * counts seconds toward the next appearance of the timed enemy, and InitializeManager unlocks the
 * starting characters and sets that timer.
 */
using UnityEngine;

public class EntourageManager : Manager {
	public Entourage king;
	public Entourage steward;
	public Entourage sneak;
	public Entourage prManager;
	public Entourage ministerOfInfo;
	public Entourage queen;
	public Entourage enemy;
	public EnemyOfTheState enemyOfTheState;

	public Entourage goldTapper;
	public GoldTapper goldTapperAttachment;

	public TapMaster tapMaster;

	public Entourage[] backgroundAgitators;

	public Entourage[] allEntourage;

	int enemyOfTheStateTime = 0;
	/// <summary>
	/// Placeholder target until InitializeManager rolls a real one.
	/// </summary>
	int enemyOfTheStateTargetTime = 1000;

	public Enemy[] enemies;

	public Enemy FindEnemyByShowID(EnemyToShow showEnemy) {
		for (int i = 0; i < enemies.Length; i++) {
			if (showEnemy == enemies[i].enemyToShow) {
				return enemies [i];
			}
		}

		return null;
	}

	public Entourage FindEntourageByID(EntityID entityID) {
		for (int i = 0; i < allEntourage.Length; i++) {
			if (entityID == allEntourage [i].GetEntityID ()) {
				return allEntourage [i];
			}
		}

		return null;
	}

	public void MoveAllEntourage(bool state) {
		MoveEntourage (state);
		UpdateEnemies ();
	}

	/// <summary>
	/// Same as MoveAllEntourage(false): walks everyone back to place rather than snapping.
	/// </summary>
	public void CompleteCombat() {
		MoveEntourage (false);
		UpdateEnemies ();
	}

	public void UpdateEnemies() {
		for (int i = 0; i < enemies.Length; i++) {
			BuildingEntity enemyBuilding = GetBuildingManager ().FindEnemyOnBuilding (enemies [i].enemyToShow);

			if (enemyBuilding != null) {

				// The active building takes the enemy whenever it asks to show it; the move is
				// reissued every time and relies on the early return in Entourage.MoveEntourage
				// when nothing changed.
				if (GetActiveBuilding().ShouldShowEnemyOnActiveBuilding(enemies [i].enemyToShow)) {
					enemyBuilding = GetActiveBuilding ();
					enemies [i].holder.gameObject.SetActive (true);
					enemies [i].attachedBuilding = enemyBuilding.entityID;
					enemies [i].MoveEntourage (enemyBuilding.transform.position, new Vector2 (3, -3), enemyBuilding.ShouldTeleportEnemy (enemies [i].enemyToShow), enemyBuilding.GetEntityID());
				} else {
					// On other buildings an enemy only moves when its host building changes.
					if (enemyBuilding.entityID != enemies [i].attachedBuilding) {
						enemies [i].holder.gameObject.SetActive (true);
						enemies [i].attachedBuilding = enemyBuilding.entityID;
						enemies [i].MoveEntourage (enemyBuilding.transform.position, new Vector2 (3, -3), enemyBuilding.ShouldTeleportEnemy (enemies [i].enemyToShow), enemyBuilding.GetEntityID());
					}
				}
			} else {
				// Enemies already leaving are left alone so their exit is not interrupted.
				if (!enemies [i].IsLeaving ()) {
					if (enemies [i].attachedBuilding != EntityID.None) {
						enemies [i].attachedBuilding = EntityID.None;

						if (enemies [i].hideInstantly) {
							enemies [i].holder.gameObject.SetActive (false);
						} else {
							// Walks 6 units right of its current spot before Hide is called.
							enemies [i].MoveEntourage (enemies [i].transform.position, new Vector2 (6, 0), false, EntityID.None);

							enemies [i].Hide ();
						}
					} else {
						// Already unattached, so make sure it stays hidden.
						enemies [i].holder.gameObject.SetActive (false);
					}
				}
			}
		}

	}

	public Entourage[] GetAllEntourage() {
		return allEntourage;
	}

	public void UpdateAllEntourage() {
		for (int i = 0; i < allEntourage.Length; i++) {
			allEntourage [i].UpdateEntourage ();
		}
	}

	public override void ActionPerSecond () {
		// The counter stops at the target and waits there until every interruption condition
		// allows the event.
		if (enemyOfTheStateTime < enemyOfTheStateTargetTime) {
			enemyOfTheStateTime += 1;
		}

		if (enemyOfTheStateTime >= enemyOfTheStateTargetTime && GetUIManager().AllowInterruption() && !InRevolution() && !GetBuildingManager().IsActiveBuildingCombatEncounter() && !GetBuildingManager().InTimeWarp()) {
			MoveEnemyOfTheState ();
			enemyOfTheStateTime = 0;
			CalculateEnemyOfTheStateTime ();
		}
	}

	public void CalculateEnemyOfTheStateTime() {
		// Integer Range excludes the maximum, giving 90 to 119 seconds.
		enemyOfTheStateTargetTime = Random.Range (90, 120);
	}

	public override void ResetManager () {
		for (int i = 0; i < allEntourage.Length; i++) {
			if (!allEntourage [i].unlockAtStart) {
				allEntourage [i].LockEntity ();
			}
		}
	}

	public override void InitializeManager () {
		for (int i = 0; i < allEntourage.Length; i++) {
			if (allEntourage [i].unlockAtStart) {
				allEntourage [i].UnlockEntity ();
			}
            
			// Unlocking first lets Initialize's UpdateEntourage see the unlocked state and
			// activate the holder.
			allEntourage [i].Initialize ();
		}

		CalculateEnemyOfTheStateTime ();

		UpdateEnemies ();

		// Starts tapping once the entourage is set up.
		goldTapperAttachment.StartTap ();

		ShowBackgroundEntourage (false);

	}
    
    public Entourage GetEnemyOfTheState() {
        return enemyOfTheState;
    }

	public Entourage GetKing() {
		return king;
	}

	public Entourage GetSteward() {
		return steward;
	}

	public Entourage GetSneak() {
		return sneak;
	}

	public Entourage GetPRManager() {
		return prManager;
	}

	public Entourage GetMinisterOfInformation() {
		return ministerOfInfo;
	}

	public Entourage GetQueen() {
		return queen;
	}

	public Entourage GetEnemy() {
		return enemy;
	}

	public Entourage GetGoldTapper() {
		return goldTapper;
	}

	public TapMaster GetTapMaster() {
		return tapMaster;
	}

	public void EnterRevolution() {
		ShowBackgroundEntourage (true);
	}

	public void LeaveRevolution() {
		ShowBackgroundEntourage (false);
	}

	public void MoveEntourage(bool instant) {
		Vector2 buildingPosition = GetBuildingManager ().GetActiveBuilding ().transform.position;
		EntityID newBuildingEntityID = GetBuildingManager().GetActiveBuilding().GetEntityID();
		for (int i = 0; i < allEntourage.Length; i++) {
			Vector2 entourageOffsetPos = allEntourage [i].entourageOffset;
			// Left placement moves every offset 20 units left, e.g. (4,-2) becomes (-16,-2). The
			// king then gets a fixed (-3,-3), and the cutscene or combat backup character gets
			// (-2,-3), replacing any earlier value.
			if (EntourageOnLeft ()) {
				entourageOffsetPos += new Vector2 (-20, 0);

				if (allEntourage [i].GetEntityID () == EntityID.KingEntourage) {
					entourageOffsetPos = new Vector2 (-3, -3);
				}
				if (GetActiveBuilding ().ShouldPlayBuildingCutscene ()) {
					if (allEntourage [i].GetEntityID () == GetActiveBuilding ().cutsceneEntourage) {
						entourageOffsetPos = new Vector2 (-2, -3);
					}
				} else if (GetBuildingManager ().IsActiveBuildingCombatEncounter ()) {
					if (allEntourage [i].GetEntityID () == GetActiveBuilding ().GetLinkedCombatEncounter ().backupEntourage) {
						entourageOffsetPos = new Vector2 (-2, -3);
					}
				}

			} else if (GetBuildingManager ().InTimeWarp () && !allEntourage [i].unlockAtStart) {
				entourageOffsetPos += new Vector2 (300, 0);
			}

			allEntourage [i].MoveEntourage (buildingPosition, entourageOffsetPos, instant, newBuildingEntityID);
		}

		MoveGoldTapper (instant);

		MoveAgitators (buildingPosition, instant);

		MoveTapMaster ();
	}

	
	public void MoveTapMaster() {
		// Called with false right before the tap master is moved instantly beside the building at
		// (3,-1).
		tapMaster.ShowTapMaster (false);
		tapMaster.MoveEntourage (GetActiveBuilding ().transform.position, new Vector2 (3, -1), true,  GetActiveBuilding().GetEntityID());
	}
	public void MoveEnemyOfTheState() {
		// The first call places the character instantly just past offset +5; the second retargets
		// to -5, so it walks left across the building. The second call also cancels the first
		// call's pending teleport.
		enemyOfTheState.MoveEntourage (GetActiveBuilding ().transform.position, new Vector2 (5, -1), true, GetActiveBuilding().GetEntityID());
		enemyOfTheState.MoveEntourage (GetActiveBuilding ().transform.position, new Vector2 (-5, -1), false, GetActiveBuilding().GetEntityID());
		enemyOfTheState.OnStart ();
	}

	public void MoveGoldTapper(bool instant) {
		if (GetCurrencyManager ().IsGoldTapperActive ()) {

			BuildingEntity newBuilding = GetBuildingManager ().BestTapBuilding ();
			Vector2 buildingPosition = newBuilding.transform.position;

			goldTapper.MoveEntourage (buildingPosition, new Vector2 (-3, -1), instant, newBuilding.GetEntityID());

			// Keeps the tapping component pointed at the same building the character walks to.
			goldTapperAttachment.attachedBuildingToTap = newBuilding;

		} else {
			// Inactive tapper is parked at x=-10 with the usual offset, ending at (-13,-1) with no
			// building.
			goldTapper.MoveEntourage (new Vector3 (-10, 0, 0), new Vector2 (-3, -1), instant, EntityID.None);
		}
	}

	void MoveAgitators(Vector2 movePosition, bool instant) {
		// Time warp parks agitators at an absolute (300,0); a combat encounter on the active
		// building shifts them 20 units left like the main entourage.
		if (GetBuildingManager ().InTimeWarp ()) {
			MoveBackgroundAgitators (new Vector2(300, 0), instant);
		} else {
			if (GetBuildingManager ().GetActiveCombatEncounter () != null) {
				if (GetBuildingManager ().IsActiveBuildingCombatEncounter ()) {
					MoveBackgroundAgitators (movePosition + new Vector2 (-20, 0), instant);
				} else {
					MoveBackgroundAgitators (movePosition, instant);
				}
			} else {
				MoveBackgroundAgitators (movePosition, instant);
			}
		}

	}

	public void ShowBackgroundEntourage(bool state) {
		for (int i = 0; i < backgroundAgitators.Length; i++) {
			backgroundAgitators [i].holder.gameObject.SetActive (state);
		}
	}

	public void MoveBackgroundAgitators(Vector2 movePosition, bool instant) {
		for (int i = 0; i < backgroundAgitators.Length; i++) {
			backgroundAgitators [i].MoveEntourage (movePosition, backgroundAgitators [i].entourageOffset, instant, EntityID.None);
		}
	}

	/// <summary>
	/// True when a cutscene plays, on one specific reward building, or while the building's combat
	/// encounter is unfinished; MoveEntourage then shifts everyone left.
	/// </summary>
	public bool EntourageOnLeft() {
		
		if (GetActiveBuilding ().ShouldPlayBuildingCutscene ()) {
			return true;
		}

		if (GetActiveBuilding ().GetEntityID () == EntityID.BuildingWastelandReward) {
			return true;
		}

		if (!GetActiveBuilding ().IsCombatEncounterComplete ()) {
			return true;
		}

		return false;
	}

}
