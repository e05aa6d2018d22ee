/*
 * Sets up one fight tied to a building: which enemy units and spells may appear, their levels, a
 * reinforcement cap and rate, and a stat multiplier. Initialize must be called with the building
 * before GetStatBoost or GetLinkedBuildingEntity, since both read the stored building. Each id
 * array is paired with a level array by index. Units and spells are picked at random among the
 * combat manager's entities whose id appears in the lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class CombatEncounter : GameClass {

    BuildingEntity linkedBuildingEntity;

    public EntityID[] possibleCombatEntities;
    public int[] possibleCombatEntitiesLevels;

    public int maxNumberOfSoliders = 4;
    public ReenforcementRate reenforcementRate = ReenforcementRate.Medium;
    public float statBoost = 1.0f;

    public EntityID[] possibleSpellEntities;
    public int[] possibleSpellEntitiesLevels;

    public EntityID backupEntourage = EntityID.StewardEntourage;

    /// <summary>
    /// Finds the level paired with a spell id. Returns 1 when the id is missing or has no level
    /// entry at its index.
    /// </summary>
    public int FindEnemySpellLevelByID (EntityID newID) {
        for (int i = 0; i < possibleSpellEntities.Length; i++) {
            if (possibleSpellEntities[i] == newID && i < possibleSpellEntitiesLevels.Length) {
                return possibleSpellEntitiesLevels[i];
            }
        }
        return 1;
    }



    /// <summary>
    /// Once the building's wave number is above zero, half the orc rank currency is added. Example:
    /// statBoost 1.0 with rank 4 gives 3.0.
    /// </summary>
    public float GetStatBoost () {
        float tempBoost = statBoost;
        if (linkedBuildingEntity.GetWaveNumber() > 0) {
            tempBoost += (float) (GetCurrencyManager().GetOrcRank().GetCurrencyAmount() * .5f);
        }
        return tempBoost;
    }

    public void Initialize (BuildingEntity buildingEntity)
    {
        linkedBuildingEntity = buildingEntity;
    }

    /// <summary>
    /// Refuses when the rate is None or the soldier count has reached maxNumberOfSoliders.
    /// </summary>
    public bool CanReinforce (int numberOfSoldiers)
    {
        if (reenforcementRate == ReenforcementRate.None) {
            return false;
        }
        if (numberOfSoldiers >= maxNumberOfSoliders) {
            return false;
        }
		return true;
    }

    /// <summary>
    /// Maps the rate to a number: Fast 10, Medium 15, Slow 20. None and any other value give 0.
    /// </summary>
    public int GetReenforcementRate()
    {
        switch (reenforcementRate)
        {
            case ReenforcementRate.Fast:
                return 10;
            case ReenforcementRate.Medium:
                return 15;
            case ReenforcementRate.Slow:
                return 20;
        }
        return 0;
    }

    public int GetMaxNumberOfSoldiers()
    {
        return maxNumberOfSoliders;
    }

    public BuildingEntity GetLinkedBuildingEntity()
    {
        return linkedBuildingEntity;
    }

    /// <summary>
    /// Returns 0 for an id that is not in the list, so an unlisted enemy uses its level-0 stats.
    /// </summary>
    public int GetLevelOfUnit(EntityID combatEntityIDToCheck)
    {
        for (int i = 0; i < possibleCombatEntities.Length; i++)
        {
            if (possibleCombatEntities[i] == combatEntityIDToCheck)
            {
                return possibleCombatEntitiesLevels[i];
            }
        }
        return 0;
    }

    /// <summary>
    /// A manager entity is added once for each matching entry. An id listed twice is therefore
    /// twice as likely to be picked. At least one id must match, since an empty list cannot be
    /// indexed.
    /// </summary>
    public CombatEntity GetPossibleCombatEntity()
    {
        CombatEntity[] combatEntities = GetCombatManager().combatEntities;
        List<CombatEntity> possibleEntities = new List<CombatEntity>();
        for (int i = 0; i < possibleCombatEntities.Length; i++)
        {
            for (int j = 0; j < combatEntities.Length; j++)
            {
                if (combatEntities[j].entityID == possibleCombatEntities[i])
                {
                   possibleEntities.Add(combatEntities[j]);
                }
            }
        }
        return possibleEntities[Random.Range(0, possibleEntities.Count)];
    }

    public SpellEntity GetPossibleSpellEntity()
    {
        SpellEntity[] spellEntities = GetCombatManager().spellEntities;
        List<SpellEntity> possibleSpells = new List<SpellEntity>();
        for (int i = 0; i < possibleSpellEntities.Length; i++)
        {
            for (int j = 0; j < spellEntities.Length; j++)
            {
                if (spellEntities[j].entityID == possibleSpellEntities[i])
                {
                    possibleSpells.Add(spellEntities[j]);
                }
            }
        }
        // Returns null when no spell id matches any of the manager's spells.
        if (possibleSpells.Count > 0)
        return possibleSpells[Random.Range(0, possibleSpells.Count)];
        return null;
    }

}
