/*
 * A building in a city that the player revolutionizes and then upgrades level by level. Initialize
 * caches its optional gold-generation, combat and enemy components and records its place in the
 * city. It then loads names, costs and unrest from the building manager before UpdateEntity shows
 * the visual state for the current level. Combat and cutscene completion are stored as 0/1 save
 * values keyed by entity ID, and both gate what the building shows. PurchasedEntity raises the
 * level and applies unrest, score, entourage and tutorial effects, while OnPurchased and
 * OnPurchasedCore update quests, domination, travel and achievements.
 */
using UnityEngine;

using System.Collections.Generic;

public class BuildingEntity : GameEntity
{
    CombatEncounter combatEncounter;
    ShowEnemy showEnemy;

    public BonusID bonusRequirement = BonusID.None;
    public double bonusRequirementAmount = 0;

    public string altName;
    public string altDesc;

    /// <summary>
    /// One transform per level; its length is also the level count used by GetMaxLevel.
    /// </summary>
    public Transform[] buildingState;

    public Villager initialVillager;
    public Villager laterVillager;

    public GameEntity linkedEntityToPurchase;

    public City linkedCity;

    public EntityID cutsceneEntourage = EntityID.StewardEntourage;

    public int buildingPosition;

    public ExtraLockRequirements extaLockRequirements;

    public double unrestForBuilding;
    /// <summary>
    /// Overwritten from the building manager's data in InitializeDataFromCSV.
    /// </summary>
    public double unrestPerSec = 0;

    GoldGenBuildingEntity goldGenBuilding;

    public bool cutscene;

    /// <summary>
    /// Changed only through SetCurrentlyTravellable; starts false.
    /// </summary>
    bool travellable = false;

    public Animator animator;
    public Animator[] extraAnimators;
    public Sprite iconForChoiceBuildings;

    public ConversationEntity[] initialOtherVillagers;
    public ConversationEntity[] laterOtherVillagers;

    public AnimatorOverrideController enemyBossOverride;

    public EmpowerEntity empowerEntity;

    public ShowEnemy GetShowEnemy()
    {
        return showEnemy;
    }

    public virtual string GetActiveBuildingString()
    {
        return entityID.ToString();
    }

    public virtual bool ShowLaterConvo() {
        if (GetLevel() > 0) {
            return true;
        }
        return false;
    }

    public bool ShouldShowEnemyOnActiveBuilding (EnemyToShow enemyToShow) {
        if (showEnemy != null) {
            // True only when ShowEnemy reports the value 3; any other value, or no ShowEnemy
            // component, gives false.
            if (showEnemy.WheresEnemyOnBuilding(enemyToShow) == 3) {
                return true;
            }
        }
        return false;
    }

    public bool ShouldShowEnemy(EnemyToShow enemyToShow) {
        if (showEnemy != null) {
            if (showEnemy.IsEnemyOnBuilding (enemyToShow)) {
                return true;
            }
        }
        return false;
    }

    public bool ShouldTeleportEnemy (EnemyToShow enemyToShow) {
        if (showEnemy != null) {
            if (showEnemy.ShouldTeleportEnemy(enemyToShow)) {
                return true;
            }
        }
        return false;
    }

    public override string GetCostString ()
    {
        // At max level GetCostAmount returns 0, so a maxed building also shows "Free".
        if (GetCostAmount() == 0) {
            return "Free";
        }

        return ConvertNumberToNiceNumber (GetCostAmount());
    }

    public ConversationEntity GetOtherVillagers (int number) {
        // Once revolutionized (level above 0) the later set is used; number must be a valid index
        // into that array.
        if (GetLevel() > 0) {
            return laterOtherVillagers[number];
        }else{
            return initialOtherVillagers[number];
        }
    }


    public Sprite GetIconForChoiceBuildings() {
        return iconForChoiceBuildings;
    }


    public double GetUnrestForBuilding()
    {
        // The base unrest is scaled by the bonus, e.g. 10 with a bonus of 0.5 gives 15.
        return unrestForBuilding * (1 + GetBonus(BonusID.BonusUnrestPerBuilding));
    }


    public override bool IsBuilding()
    {
        return true;
    }

    public void PlayExtraAnimations() {
        // Extra animators are visible only once revolutionized; the bool is written only when it
        // differs from the wanted state.
        if (GetLevel() > 0) {
            if (extraAnimators.Length > 0) {
                for (int i = 0; i < extraAnimators.Length; i ++) {
                    if (!extraAnimators[i].GetBool("Visible")) {
                        extraAnimators[i].SetBool("Visible", true);
                    }
                }
            }
        } else {
            if (extraAnimators.Length > 0) {
                for (int i = 0; i < extraAnimators.Length; i ++) {
                    if (extraAnimators[i].GetBool("Visible")) {
                        extraAnimators[i].SetBool("Visible", false);
                    }
                }
            }
        }
    }


    public override void ResetEntity()
    {
        base.ResetEntity();

        // ResetCombatEncounter clears the combat flag, the line below clears the cutscene flag,
        // and the linked entity is reset too, before the visuals are refreshed.
        ResetCombatEncounter();

        if (linkedEntityToPurchase != null) {
            linkedEntityToPurchase.ResetEntity();
        }

        GetSaveManager ().SaveData ("Entity" + entityID + "CutsceneUnlocked", 0);

        UpdateEntity();

    }


    public virtual bool IsQuestable () {
        return false;
    }

    void CheckCityComplete()
    {
        int numberOfCities = GetBuildingManager().CountCompletedCities();

        // Only raises the stored count or keeps it equal, never lowers it.
        if (numberOfCities >= GetCurrencyManager().GetCityCompleteNumber().GetCurrencyAmount())
        {
            GetCurrencyManager().GetCityCompleteNumber().SetCurrencyAmount(numberOfCities);
        }
    }

    public virtual void CheckForAchievements () {
        GetAchievementManager().IncreaseAchievementValue(EntityID.AchievementCityCount, GetCurrencyManager().GetCityCompleteNumber().GetCurrencyAmount());
    }

    public bool IsCurrentlyTravellable()
    {
        return travellable;
    }

    public void SetCurrentlyTravellable(bool state) {
        travellable = state;
    }

    public virtual int GetWaveNumber()
	{
		return 0;
	}

    public virtual double GetGamblingBaseAmount()
    {
        return 0;
    }

    public override string GetCategoryText()
	{
		if (GetLevel () == 0) {
			return "This building has not been revolutionized. It produces nothing.";
		} else {
			return "This is a gold generating building. It generates gold every second and every tap.";
		}
	}

    public Villager GetVillagerForGamblingHall()
    {
        if (laterVillager != null && laterVillager.IsVillagerAGambler())
        {
            return laterVillager;
        }
        return null;
    }

    public void CompleteCutscene()
    {
        GetSaveManager().SaveData("Entity" + entityID + "CutsceneUnlocked", 1);

        OnCutsceneComplete();
    }

    public virtual void OnCutsceneComplete()
    {
        
    }

    public bool ShouldPlayBuildingCutscene()
    {
        bool cutsceneSwitchedOn = GetConversationManager().AreCutscenesSwitchedOn();
        // With cutscenes turned off, the cutscene is marked done right away, so OnCutsceneComplete
        // still runs and the saved flag stops it playing later.
        if (!cutsceneSwitchedOn)
        {
            CompleteCutscene();
            return false;
        }

        if (!cutscene)
        {
            return false;
        }

        // A saved value of 1 means the cutscene was already completed.
        if (GetSaveManager().GetSaveData("Entity" + entityID + "CutsceneUnlocked") == 1)
        {
            return false;
        }

        return true;
		
    }


	public bool IgnoreBuilding(){
		if (IgnoreOnceCompleted ()) {
			return true;
		}

		if (IgnoreBuildingBasedOnBonusRequirement()) {
			return true;
		}


		return false;
	}

    public bool IgnoreBuildingBasedOnBonusRequirement()
    {
        if (bonusRequirement == BonusID.None) {
            return false;
        }

        // A building is hidden while the research bonus is below the required amount, e.g. 2 when
        // 3 is required.
        if (GetResearchManager().GetBonusAmount(bonusRequirement) < bonusRequirementAmount) {
            return true;
        }

        return false;
    }

    public virtual string GetChoiceName() {
        return string.Empty;
    }

    public override Sprite GetEntityIcon()
    {
        if (entityIcon.Length > 0)
        {
            // Indexed by level, so the icon array needs an entry for each level that can be
            // reached.
            return entityIcon[GetLevel()];
        }
        return null;
    }


    public GameEntity GetLinkedEntityToPurchase()
    {
        return linkedEntityToPurchase;
    }

    public GoldGenBuildingEntity GetGoldGenBuilding()
    {
        return goldGenBuilding;
    }

    public double GetUnrestPerSec()
    {
        return unrestPerSec;
    }

    public BuildingEntity GetNextBuilding()
    {
		if (linkedCity != null) {
			// From the last building of a city the next one is the first of the next city, or null
			// if there is none; otherwise it is the building at the next position, e.g. position 2
			// gives 3.
			if (linkedCity.GetLastBuilding ().entityID == entityID) {
				if (linkedCity.GetNextCity () != null) {
					return linkedCity.GetNextCity ().GetFirstBuilding ();
				}
			} else {
				return linkedCity.buildings [linkedCity.FindBuildingsPositionById (entityID) + 1];
			}
		}

        return null;
    }

    public BuildingEntity GetPreviousBuilding()
    {
		if (linkedCity != null) {
			// Mirrors GetNextBuilding: the first building leads back to the last building of the
			// previous city.
			if (linkedCity.GetFirstBuilding ().entityID == entityID) {
				if (linkedCity.GetPreviousCity () != null) {
					return linkedCity.GetPreviousCity ().GetLastBuilding ();
				}
			} else {
				return linkedCity.buildings [linkedCity.FindBuildingsPositionById (entityID) - 1];
			}
		}

		return null;
    }

    public virtual bool IgnoreOnceCompleted()
    {
        return false;
    }

    public bool IgnoreTravellingUntilUnlocked()
    {
        return false;
    }

    public virtual bool IsBuildingTravellable()
    {
        return true;
    }

    public bool IsBuildingCompleted()
    {
        // An unfinished combat encounter blocks completion before anything else is checked.
        if(!IsCombatEncounterComplete())
        {
            return false;
        }

        // When extra lock requirements exist they decide alone, and OtherBuildingCompletedChecks
        // is not consulted.
        if(extaLockRequirements != null)
        {
            if(extaLockRequirements.IsUnlocked())
            {
                return true;
            }
            return false;
        }

        if (!OtherBuildingCompletedChecks())
        {
            return false;
        }

        return true;
    }

    public bool DoesBuildingPassLevelChecks()
    {
        // A building with zero or one visual state passes without needing max level.
        if (buildingState.Length <= 1)
        {
            return true;
        }


        if (IsEntityMaxLevel())
        {
            return true;
        }
        return false;
    }

    public virtual bool OtherBuildingCompletedChecks()
    {
        return true;
    }

    public int GetPositionNumber()
    {
        return buildingPosition;
    }

    public City GetLinkedCity()
    {
        return linkedCity;
    }

    public override double GetCostAmount()
    {
        // Cost is read per level and scaled by the bonus, e.g. 100 with a bonus of -0.2 gives 80;
        // a maxed building costs 0.
        if (costAmount.Length > 0 && !IsEntityMaxLevel())
        {
            return costAmount[GetLevel()] * (1 + GetBonus(BonusID.BonusBuildingCost));
        }
        return 0;
    }

    public override string GetLevelText()
    {
		if (IsEntityMaxLevel ()) {
			return "Maxed";
		}
        if (GetLevel() == 0)
        {
            return "Not Revolutionized";
        }
        else
        {
            return "Level " + GetLevel();
        }
    }

    public virtual void ActionsOnArrival () {
        
    }

    public bool LinkedEntitiesLevelZero()
    {
        bool allLevelZero = true;

        // Returns true when there are no linked entities at all.
        for (int i = 0; i < GetNumberOfLinkedEntities(); i ++)
        {
            if (GetLinkedEntity(i).GetLevel() > 0)
            {
                allLevelZero = false;
            }
        }

        return allLevelZero;
    }

    #region Combat Encounters

    public CombatEncounter GetUncompletedCombatEncounter() {
        if (GetLinkedCombatEncounter() != null) {
            if (!IsCombatEncounterComplete()) {
                return GetLinkedCombatEncounter();
            }
        }
        return null;
    }

    public CombatEncounter GetLinkedCombatEncounter () {
        return combatEncounter;
    }

    public virtual void ResetCombatEncounter () {
        // 0 marks the encounter as not won; IsCombatEncounterComplete reads this same key.
        GetSaveManager().SaveData("Entity" + entityID + "CombatUnlocked", 0);


        UpdateEntity();
    }

    public virtual void CompleteCombatEncounter () {
        GetSaveManager().SaveData("Entity" + entityID + "CombatUnlocked", 1);


        UpdateEntity();
    }

    public bool IsCombatEncounterComplete () {

        // A building without a combat encounter counts as complete.
        if (combatEncounter == null) {
            return true;
        }

        if (GetSaveManager().GetSaveData("Entity" + entityID + "CombatUnlocked") == 1) {
            return true;
        }

        return false;
    }

    #endregion




    public override string GetEntityName()
    {
        // Names switch to the alternate text once revolutionized; descriptions below follow the
        // same rule.
        if (GetLevel() >= 1)
        {
            return altName;
        }
        return entityName;
    }

    public override string GetEntityDesc()
    {
        if (GetLevel() >= 1)
        {
            return altDesc;
        }
        return entityDesc;
    }

    public virtual string GetUpgradeName()
    {
        if (GetLevel() == 0)
        {
            return "Revolutionize?";
        }
        return "Upgrade?";
    }

    public virtual string GetUpgradeDesc()
    {
        return "Revolutionize this building to unlock a new benefit.";
    }

    #region csv

    /// <summary>
    /// Pulls this building's data from the building manager by its entity ID name; Initialize calls
    /// it after goldGenBuilding is cached, which the gold-per-tap copy needs.
    /// </summary>
    public void InitializeDataFromCSV () {
        //get correct building data
        string entityIDName = entityID.ToString ();

        entityName = GetBuildingManager ().getNameBefore (entityIDName);

        entityDesc = GetBuildingManager ().getDescBefore (entityIDName);

        altName = GetBuildingManager ().getNameAfter (entityIDName);

        altDesc = GetBuildingManager ().getDescAfter (entityIDName);


        List<double> costUpdate = GetBuildingManager ().getCost (entityIDName);

        costAmount = costUpdate.ToArray ();

        if (goldGenBuilding != null) {
            List<double> baseGoldTap = GetBuildingManager ().getBaseGoldTap (entityIDName);
            if (baseGoldTap.Count > 0) {
                for (int i = 0; i < baseGoldTap.Count; i++) {
                    // The gold building's baseGoldPerTap array must be at least as long as the
                    // loaded list.
                    goldGenBuilding.baseGoldPerTap [i] = baseGoldTap [i];
                }
            }
        }


        unrestPerSec = GetBuildingManager().getUnrestPerSec(entityIDName);


        unrestForBuilding = GetBuildingManager().getUnrestPerBuilding(entityIDName);
    }

    #endregion

    public virtual void Initialize(int number, City newLinkedCity)
    {
        // Components are cached first because InitializeDataFromCSV and UpdateEntity rely on them.
        if (GetComponent<GoldGenBuildingEntity>() != null) {
            goldGenBuilding = GetComponent<GoldGenBuildingEntity>();
        }

        if (GetComponent<CombatEncounter>() != null) {
            combatEncounter = GetComponent<CombatEncounter>();
            combatEncounter.Initialize(this);
        }

        if (GetComponent<ShowEnemy>() != null) {
            showEnemy = GetComponent<ShowEnemy>();
            showEnemy.Initialize(this);
        }

        buildingPosition = number;
        linkedCity = newLinkedCity;

        InitializeDataFromCSV();

        UpdateEntity();
    }


    public override void UpdateEntity()
    {
        ShowVillagers();
        // With the bonus requirement unmet, every state and both villagers are hidden.
        if (IgnoreBuildingBasedOnBonusRequirement())
        {
            for (int i = 0; i < buildingState.Length; i++)
            {
                buildingState[i].gameObject.SetActive(false);
            }

            ShowInitialVillager(false);
            ShowLaterVillager(false);
        }
        else
        {

            if (buildingState.Length > 0) {
                for (int i = 0; i < buildingState.Length; i++) {
                    // All states are hidden first so only the one for the current level stays
                    // visible.
                    buildingState [i].gameObject.SetActive (false);
                }
            }

			// Shows the state matching the level, e.g. level 2 activates buildingState[2]; a level
			// at or beyond the array length shows none.
			if ((buildingState.Length > 0) && GetLevel () <= buildingState.Length && GetLevel() < buildingState.Length && buildingState [GetLevel()] != null) {
                buildingState [GetLevel()].gameObject.SetActive (true);
            }
        }


        PlayExtraAnimations();



        // Refreshes the core panel so its contents match the new state.
        GetUIManager().coreUI.UpdatePanel();
    }

    public virtual Villager GetVillager()
    {
        if (GetLevel() > 0)
        {
            return laterVillager;
        }
        return initialVillager;
    }

    public virtual void ShowVillagers()
    {
        if (GetLevel() == 0)
        {
            // Before revolution the initial villager appears only after any combat encounter is
            // won.
            if (combatEncounter != null)
            {
                if (IsCombatEncounterComplete())
                {
                    ShowInitialVillager(true);
                }
                else
                {
                    ShowInitialVillager(false);
                }
            }
            else
            {
                ShowInitialVillager(true);
            }

            ShowLaterVillager(false);
        } else
        {
            ShowInitialVillager(false);
            ShowLaterVillager(true);
        }
    }

    public void ShowInitialVillager(bool state)
    {
        if (initialVillager != null)
        {
            initialVillager.gameObject.SetActive(state);
        }
    }

    public void ShowLaterVillager(bool state)
    {
        if (laterVillager != null)
        {
            laterVillager.gameObject.SetActive(state);
        }
    }

    public virtual void PressCoreButton()
    {
        // Confirms an upgrade of the active building, which need not be this one.
        GetUIManager().ShowConfirmMessage(GetActiveBuilding(), ConfirmUIID.UpgradeEntity);
    }
    public virtual void PressLinkedEntityButton(int number)
    {
        GetUIManager().ShowConfirmMessage(GetActiveBuilding().GetLinkedEntity(number), ConfirmUIID.UpgradeEntity);
    }

    public virtual bool IsStocks() {
        return false;
    }

    public override void PurchasedEntity(double amount)
    {
        SetLevel(GetLevel() + 1);

        // Score uses the raw unrest value times 10, not the bonus-adjusted one, e.g. 5 unrest adds
        // 50.
        IncreaseScore(unrestForBuilding * 10);

        // Unrest is only added on the first purchase, the revolution.
        if (GetLevel() == 1)
        {
            GetCurrencyManager().GetUnrest().AddCurrencyAmount(GetUnrestForBuilding());
            GetTutorialTextManager().ProgressTutorial(TutorialTextID.PressUpgrade);
        }

        GetEntourageManager().MoveAllEntourage(IsStocks());


        // The linked entity levels up with the building, and bonuses are recomputed since it may
        // change them.
        if (linkedEntityToPurchase != null)
        {
            linkedEntityToPurchase.PurchasedEntity(amount);
            GetResearchManager().UpdateAllBonusValues();
        }


        if (GetEntityID() == EntityID.BuildingCottage)
        {
            if (IsEntityMaxLevel())
            {
                GetTutorialTextManager().ProgressTutorial(TutorialTextID.PressUpgradeVillager);
            }
        }else if (GetEntityID() == EntityID.BuildingWeavers)
        {
            if(GetLevel() == 1)
            {
                GetTutorialTextManager().ProgressTutorial(TutorialTextID.PurchaseNextBuilding);
            }
        }else if (GetEntityID() == EntityID.BuildingRecruiters)
        {
            if (GetLevel() == 1)
            {
                GetTutorialTextManager().ProgressTutorial(TutorialTextID.Recruiters);
            }
        }else if (GetEntityID() == EntityID.BuildingTavern)
        {
            // Tavern levels 2, 3 and 4 step through the three unrest tutorials, each finishing the
            // previous one and starting the next.
            if (GetLevel() == 2)
            {
                GetTutorialTextManager().ProgressTutorial(TutorialTextID.Unrest);
                GetTutorialTextManager().StartTutorial(TutorialTextID.Unrest2);
            }
            else if (GetLevel() == 3)
            {
                GetTutorialTextManager().ProgressTutorial(TutorialTextID.Unrest2);
                GetTutorialTextManager().StartTutorial(TutorialTextID.Unrest3);
            }
            else if(GetLevel() == 4)
            {
                GetTutorialTextManager().ProgressTutorial(TutorialTextID.Unrest3);
            }
        }
    }


    public override void OnPurchasedCore()
    {
        GetBuildingManager().UpdateTravellableCitiesBuilding();
        GetUIManager().coreUI.SetRightArrowToPulse();
        CheckCityComplete();
        CheckForAchievements();
    }

    public override void OnPurchased()
    {
        if (IsEntityMaxLevel())
        {
            GetQuestManager().ProgressQuest(QuestID.MaxBuilding, 1, this, true);
			ShowTutorial ("NextBuilding");
        }

        GetBuildingManager().CalculateDominationAmount();

        //only progress quest if level greater than initial unlocked level
        if (GetLevel() > 0)
        {
            GetQuestManager().ProgressQuest(QuestID.ReachBuilding, 1, this, true);
        }


        // On revolution the gold building's villager level is set from the bonus, truncated to an
        // int, e.g. 2.7 gives 2.
        if (GetLevel() == 1)
        {
            if (GetGoldGenBuilding() != null)
            {
                GetGoldGenBuilding().GetVillager().SetVillagerLevel((int)GetBonus(BonusID.BonusVillagerLevel));
            }

            GetConversationManager().StopConversation();
        }

        GetBuildingManager().StartBuildSequence();
        GetEntourageManager().MoveGoldTapper(false);
    }

    public virtual void TapBuilding()
    {

    }

    public override int GetMaxLevel()
    {
        return buildingState.Length;
    }

    public override bool IsEntityMaxLevel()
    {
        // Max is reached one level before the state count, e.g. 4 states make level 3 the max,
        // since level 0 uses the first state.
        if(GetLevel() + 1 >= GetMaxLevel())
        {
            return true;
        }
        return false;
    }

    public virtual bool ShowBuildingUpgradePanel()
    {
        if (IsEntityMaxLevel())
        {
            return false;
        }
        return true;
    }

    public virtual bool ShowChoicePanel()
    {
        return false;
    }

    public virtual bool ShowVillagerPanel()
    {
        return false;
    }

    public virtual bool ShowLinkedResearchPanel(int number)
    {
        // The linked research panel shows only when there is a linked entity and this building is
        // maxed.
        if(GetLinkedEntity(number) != null)
        {
            if (IsEntityMaxLevel())
            {
                return true;
            }
        }
        return false;
    }
}
