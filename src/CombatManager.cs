/*
 * Runs the side-scrolling battle at the active building: it spawns the enemy wave for the active
 * combat encounter, places hired player units and keeps both sides in lists whose order matches
 * each unit's 1-based position. A self-restarting coroutine drives the fight. Each cycle gives
 * five attack rounds, then steps down the enemy reinforcement and spell timers. Removing a unit
 * renumbers its side and re-links the shared pool of health bars. When the enemy list empties, the
 * building's encounter is completed, every unit is destroyed and the next encounter is started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CombatManager : Manager
{
    /// <summary>
    /// Taken from the building manager in SetActiveCombatEncounter; may be null, which the timer
    /// and spawning code check before use.
    /// </summary>
    public CombatEncounter activeCombatEncounter;
    public List<CombatEntity> enemyCombatEntities = new List<CombatEntity>();
    public List<CombatEntity> playerCombatEntities = new List<CombatEntity>();
    /// <summary>
    /// Unit definitions whose level is reset to 0 by ResetManager; the spawned units live in the
    /// two lists above.
    /// </summary>
    public CombatEntity[] combatEntities;
    public SpellEntity[] spellEntities;
    /// <summary>
    /// Shared pool of bars, indexed enemies first and then players; AssignProgressBars expects at
    /// least 8 entries.
    /// </summary>
    public HealthBar[] healthBars;

    /// <summary>
    /// Counts down by 1 per coroutine cycle, which is about one second, until the encounter may add
    /// an enemy.
    /// </summary>
    private float currentReinforcementTime;
    private float currentSpellTime;

    public Dragon dragon;

    /// <summary>
    /// Levels must be reset before the new encounter spawns its units.
    /// </summary>
    public override void ResetManager()
    {
        for (int i = 0; i < combatEntities.Length; i++)
        {
            combatEntities[i].SetLevel(0);
        }
        DestroyAllCombatEntities();
        StartNewCombatEncounter();
    }

    public void SummonDragon()
    {
        // Dragon appears 7 units left of and 2 above the encounter's building.
        var position = GetActiveCombatEncounter().GetLinkedBuildingEntity().transform.position + new Vector3(-7, 2, 0);
        Instantiate(dragon, position, Quaternion.identity);
    }

    /// <summary>
    /// Relinks every bar after any change to the lists. With 3 enemies and 2 players, bars 0-2 go
    /// to enemies, 3-4 to players, and 5-7 are hidden and detached. Each side is capped at 4, so 8
    /// bars cover both.
    /// </summary>
    public void AssignProgressBars()
    {
        int healthBarNumber = 0;
        for (int i = 0; i < enemyCombatEntities.Count; i++)
        {
            enemyCombatEntities[i].AttachHealthBar(healthBars[healthBarNumber]);
            healthBarNumber++;
        }
        for (int i = 0; i < playerCombatEntities.Count; i++)
        {
            playerCombatEntities[i].AttachHealthBar(healthBars[healthBarNumber]);
            healthBarNumber++;
        }
        for (int i = 0; i < 8; i++)
        {
            if (i >= healthBarNumber)
            {
                healthBars[i].gameObject.SetActive(false);
                healthBars[i].attachCombatEntity = null;
            }
            else
            {
                healthBars[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Linear scan for the lowest current health; on a tie the earliest entry wins. The list must
    /// not be empty, since index 0 is read first.
    /// </summary>
    public CombatEntity GetWeakestTroop(List<CombatEntity> newCombatEntities)
    {
        CombatEntity currentWeakestTroop = newCombatEntities[0];
        double currentWeakestTroopHealth = newCombatEntities[0].GetCurrentHealth();
        for (int i = 0; i < newCombatEntities.Count; i++)
        {
            if(newCombatEntities[i].GetCurrentHealth() < currentWeakestTroopHealth)
            {
                currentWeakestTroopHealth = newCombatEntities[i].GetCurrentHealth();
                currentWeakestTroop = newCombatEntities[i];
            }
        }
        return currentWeakestTroop;
    }

    public CombatEntity GetRandomAlliedTroop()
    {
        if (playerCombatEntities.Count > 0)
        {
            return playerCombatEntities[Random.Range(0, playerCombatEntities.Count)];
        }
        return null;
    }

    public CombatEntity GetRandomEnemyTroop()
    {
        if(enemyCombatEntities.Count > 0)
        {
            return enemyCombatEntities[Random.Range(0, enemyCombatEntities.Count)];
        }
        return null;
    }

    public void SetActiveCombatEncounter()
    {
        activeCombatEncounter = GetBuildingManager().GetActiveCombatEncounter();
    }

    public CombatEncounter GetActiveCombatEncounter()
    {
        return activeCombatEncounter;
    }

    public override void InitializeManager()
    {
        StartNewCombatEncounter();
        StartCoroutine(CoreIEnumerator());
    }

    /// <summary>
    /// Index is 0-based here, unlike the 1-based positions units are given; out-of-range returns
    /// null rather than throwing.
    /// </summary>
    public CombatEntity GetPlayerCombatEntityByNumber(int number)
    {
        if (playerCombatEntities.Count > number)
        {
            return playerCombatEntities[number];
        }
        return null;
    }

    public CombatEntity GetEnemyCombatEntityByNumber(int number)
    {
        if (enemyCombatEntities.Count > number)
        {
            return enemyCombatEntities[number];
        }
        return null;
    }

    public void AttemptReinforcement()
    {
        // Only resets the timer when a slot was free; otherwise the timer stays at 0 and the
        // coroutine retries next cycle.
        if(HireNewUnit(activeCombatEncounter.GetPossibleCombatEntity(), true)){
            ResetReinforcement();
        }
    }

    public void ResetReinforcement()
    {
        if (GetActiveCombatEncounter() != null)
        {
            currentReinforcementTime = GetActiveCombatEncounter().GetReenforcementRate();
        }
    }

    /// <summary>
    /// Null means no spell was cast yet, so the first enemy spell waits 10 cycles; a successful
    /// cast waits its own cooldown.
    /// </summary>
    public void ResetSpell(SpellEntity newSpell)
    {
        if (GetActiveCombatEncounter() != null)
        {
            if(newSpell != null)
            {
                currentSpellTime = (float)newSpell.coolDown;
            }
            else
            {
                currentSpellTime = 10;
            }
        }
    }

    IEnumerator CoreIEnumerator()
    {
        // Five steps of 0.2 s make one cycle last about a second, the unit the two timers count
        // in.
        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(0.2f);
            
            if (enemyCombatEntities.Count > 0)
            {
                for (int k = 0; k < enemyCombatEntities.Count; k++)
                {
                    enemyCombatEntities[k].TryToAttack();
                }
                // Player units only attack while at least one enemy remains, so a cleared field
                // stops all attacks.
                if (playerCombatEntities.Count > 0)
                {
                    for (int k = 0; k < playerCombatEntities.Count; k++)
                    {
                        playerCombatEntities[k].TryToAttack();
                    }
                }
            }
        }
        if (enemyCombatEntities.Count > 0 && GetActiveCombatEncounter() != null)
        {

            if (currentReinforcementTime > 0)
            {
                currentReinforcementTime--;
            }
            // Held at 0 so that, while CanReinforce allows it, a reinforcement is tried every
            // cycle until one succeeds.
            if (currentReinforcementTime <= 0)
            {
                currentReinforcementTime = 0;
                if(GetActiveCombatEncounter().CanReinforce(enemyCombatEntities.Count)){
                    AttemptReinforcement();
                }
            }

            if (currentSpellTime > 0)
            {
                currentSpellTime--;
            }
            if (currentSpellTime <= 0)
            {
                // Set to 5 first so that a missing spell or a failed cast retries after 5 cycles;
                // a successful cast overwrites this via ResetSpell.
                currentSpellTime = 5;
                SpellEntity currentSpell = GetActiveCombatEncounter().GetPossibleSpellEntity();
                if(currentSpell != null)
                {
                    if (currentSpell.FireSpell(true))
                    {
                        ResetSpell(currentSpell);
                    }
                }
            }
        }
        // Starts a fresh copy of the coroutine rather than looping, so the cycle never ends while
        // this object is active.
        StartCoroutine(CoreIEnumerator());
    }

    /// <summary>
    /// Position is 1-based, as given by PlaceUnit and RebuildCombatList. Removing position 2 from
    /// three units deletes index 1, and the rebuild renumbers the rest 1 and 2.
    /// </summary>
    public void RemoveFromList(int positionToRemove, bool enemy)
    {
        if (enemy)
        {
            enemyCombatEntities.RemoveAt(positionToRemove-1);
        }
        else
        {
            playerCombatEntities.RemoveAt(positionToRemove-1);
        }

        RebuildCombatList(enemy);
    }

    public void RebuildCombatList(bool enemy)
    {
        // newCombatEntities ends up referencing the side's own list, so the renumbering below
        // changes that list in place.
        List<CombatEntity> newCombatEntities = new List<CombatEntity>();
        if (enemy)
        {
            newCombatEntities = enemyCombatEntities;
        }
        else
        {
            newCombatEntities = playerCombatEntities;
        }
        for(int i = 0;i<newCombatEntities.Count;i++)
        {
            newCombatEntities[i].ChangePlayersPosition(i + 1);
        }
        if (enemy)
        {
            enemyCombatEntities = newCombatEntities;
        }
        else
        {
            playerCombatEntities = newCombatEntities;
        }
        AssignProgressBars();
    }

    public void CheckEnemyHasBeenDestroyed()
    {
        // Read before the completion steps below can change the building manager's state.
        bool handleUI = GetBuildingManager().IsActiveBuildingCombatEncounter();
        if (enemyCombatEntities.Count == 0 && GetActiveCombatEncounter() != null)
        {
            GetActiveCombatEncounter().GetLinkedBuildingEntity().CompleteCombatEncounter();
            DestroyAllCombatEntities();
            GetBuildingManager().ChangeMusic();
            GetEntourageManager().CompleteCombat();
            // Spawns the next wave from whatever encounter the building manager now reports.
            StartNewCombatEncounter();
            if (handleUI)
            {
                if (GetUIManager().AllowInterruption())
                {
                    GetUIManager().MoveToGameEntity();
                }

                GetConversationManager().StartConversation();
            }
            GetTutorialTextManager().ProgressTutorial(TutorialTextID.UpgradeTroops);
        }
    }
    public void StartNewCombatEncounter()
    {
        SetActiveCombatEncounter();
        ResetReinforcement();
        ResetSpell(null);
        if (activeCombatEncounter != null)
        {
            // Spawns up to the encounter's soldier limit, never more than 4. A limit of 2 places
            // units at slots 0 and 1.
            for(int i = 0;i<4;i++)
            {
                if(i < activeCombatEncounter.GetMaxNumberOfSoldiers())
                {
                    PlaceUnit(activeCombatEncounter.GetPossibleCombatEntity(), true, i);
                }
            }
        }
    }
    public void DestroyAllCombatEntities()
    {
        if (enemyCombatEntities.Count > 0)
        {
            for (int i = 0; i < enemyCombatEntities.Count; i++)
            {
                // Destroy removes the objects later in the frame; the lists are cleared right away
                // so no code reaches them afterwards.
                Destroy(enemyCombatEntities[i].gameObject);
            }
        }
        if (playerCombatEntities.Count > 0)
        {
            for (int i = 0; i < playerCombatEntities.Count; i++)
            {
                Destroy(playerCombatEntities[i].gameObject);
            }
        }
        enemyCombatEntities.Clear();
        playerCombatEntities.Clear();
        AssignProgressBars();
    }

    public void PlaceUnit(CombatEntity combatEntityToPlace, bool enemy, int number)
    {
        var xposition = activeCombatEncounter.GetLinkedBuildingEntity().transform.position.x;
        // Enemies line up to the right of the building and players to the left, one unit apart.
        // With the building at x = 10 and number 2, an enemy spawns at 17 and a player at 3, both
        // at y = -1.
        float locationToSpawn = xposition + 5f + number;
        if (!enemy)
        {
            locationToSpawn = xposition - 5f - number;
        }
        var newTransform = Instantiate(combatEntityToPlace.transform, new Vector2(locationToSpawn, -1f), Quaternion.identity);
        var newCombatEntity = newTransform.GetComponent<CombatEntity>();
        // number + 1 gives the unit its 1-based slot, the same numbering RemoveFromList expects.
        newCombatEntity.Initialize(newTransform.position, enemy, number + 1);

        newCombatEntity.MoveUnitToPosition();

        if (enemy)
        {
            enemyCombatEntities.Add(newCombatEntity);
        }
        else
        {
            playerCombatEntities.Add(newCombatEntity);
        }
        AssignProgressBars();
    }

    public bool HireNewUnit(CombatEntity combatEntityToHire, bool enemy)
    {
        var sideEntities = playerCombatEntities;
        if (enemy)
        {
            sideEntities = enemyCombatEntities;
        }
        else
        {
            // Runs for every player hire attempt, even when the side is full.
            GetTutorialTextManager().ProgressTutorial(TutorialTextID.DeployTroops);
        }
        if (sideEntities.Count < 4)
        {
            // Hiring a player unit raises unrest by its cost at its current level, except during a
            // revolution.
            if (!enemy && !InRevolution())
            {
                GetCurrencyManager().GetUnrest().AddCurrencyAmount(combatEntityToHire.GetUnitCost(combatEntityToHire.GetLevel()));
            }

            // The current count becomes the slot, so a side with 2 units places the new one at
            // slot 2, position 3.
            PlaceUnit(combatEntityToHire, enemy, sideEntities.Count);
            return true;
        }
        return false;
    }
}
