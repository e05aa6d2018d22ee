/*
 * Defines a spell that is both a purchasable, levelled entity and, once cast, a spawned effect
 * object. FireSpell checks the cooldown or whether targets exist and picks target combat entities
 * by spellTarget. It then instantiates a copy of this object on each target, and for player casts
 * it adds unrest and starts the cooldown currency. Each copy runs Initialise, which fixes its
 * level and side, then a coroutine chain: wait, play the sound, wait, apply the effect once,
 * repeat it each second for over-time spells, then DestroySpell undoes freeze or inspire and
 * destroys the object two seconds later. LateUpdate keeps each copy on its target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpellEntity : GameEntity
{
    public SpellEffect spellEffect;
    /// <summary>
    /// Indexed by level, and its length also sets the max level in IsEntityMaxLevel. For over-time
    /// spells the same value becomes the duration in seconds.
    /// </summary>
    public double[] spellEffectAmount;
    /// <summary>
    /// Unrest added per cast, indexed by the purchased level.
    /// </summary>
    public double[] unrestAmount;
    /// <summary>
    /// The currency used as this spell's cooldown timer; a nonzero amount blocks player casts.
    /// </summary>
    public ResourceID cooldownCurrency;
    public double coolDown;
    public SpellTarget spellTarget;
    public CombatEntity attachedEntity;
    public Vector3 offset;
    public bool overTime;
    /// <summary>
    /// Seconds left for an over-time copy; ApplyEffect runs once per second while this is above
    /// zero.
    /// </summary>
    private double remainingTime;
    public string[] spellDesc;
    public float delayToSound;
    public float initialDelay;

    public Animator animator;

    /// <summary>
    /// Lets the destroy coroutine start only once, even though LateUpdate can call DestroySpell
    /// every frame.
    /// </summary>
    private bool destroyed;
    /// <summary>
    /// True for a copy cast by the enemy side; it changes facing, offset and bonus handling.
    /// </summary>
    private bool enemy;

    public AudioClip spellSound;
    public AudioSource audioSource;

    /// <summary>
    /// Level fixed at Initialise, so a copy keeps its strength if the purchased level changes
    /// during the effect.
    /// </summary>
    private int currentLevel;

    public double score;

    public override string GetLongDesc()
    {
        return entityDesc;
    }

    public override string GetNextEntityDesc()
    {
        if (IsEntityMaxLevel())
        {
            // At max level the last description is shown, otherwise the next level's entry, so
            // spellDesc must be at least as long as spellEffectAmount.
            return spellDesc[spellDesc.Length - 1];
        }
        return spellDesc[GetLevel() + 1];
    }

    public bool IsInspireSpell()
    {
        if (spellEffect == SpellEffect.Inspire)
        {
            return true;
        }
        return false;
    }

    public bool IsFreezeSpell()
    {
        if (spellEffect == SpellEffect.Freeze)
        {
            return true;
        }
        return false;
    }

    public override string GetEntityDesc()
    {
        return spellDesc[GetLevel()];
    }

    public void ApplyEffect()
    {
        // Only Damage passes an amount. Inspire and freeze set flags that DestroySpellIEnumerator
        // clears again, and heal takes no amount.
        switch (spellEffect)
        {
            case SpellEffect.Damage:
                attachedEntity.DamageEntity(GetSpellEffect());
                break;
            case SpellEffect.Inspire:
                attachedEntity.SetInspire(true);
                break;
            case SpellEffect.Freeze:
                attachedEntity.SetFrozen(true);
                break;
            case SpellEffect.Heal:
                attachedEntity.Heal();
                break;
        }
    }

    /// <summary>
    /// newEnemy true means the enemy side is casting at the player's troops: the cooldown check is
    /// skipped, but at least one player troop must exist. When blocked, it returns false and spawns
    /// nothing.
    /// </summary>
    public bool FireSpell(bool newEnemy)
    {
        if (!newEnemy)
        {
            if (GetCurrencyManager().FindCurrencyByID(cooldownCurrency).GetCurrencyAmount() > 0)
            {
                return false;
            }
        }
        else
        {
            if (GetCombatManager().playerCombatEntities.Count <= 0)
            {
                return false;
            }
        }

        // Heal and inspire need at least one player troop on both sides' casts.
        if (spellEffect == SpellEffect.Heal || spellEffect == SpellEffect.Inspire)
        {
            if (GetCombatManager().playerCombatEntities.Count <= 0)
            {
                return false;
            }
        }

        // Targets are mirrored for enemy casts: "Enemy" targets become player troops and
        // "Friendly" targets become enemy troops.
        List<CombatEntity> entitiesToSpawnOn = new List<CombatEntity>();

        switch (spellTarget)
        {
            case SpellTarget.FirstEnemy:
                if (newEnemy)
                {
                    // The troop at index 0 of the chosen side counts as the first target.
                    entitiesToSpawnOn.Add(GetCombatManager().GetPlayerCombatEntityByNumber(0));
                }
                else
                {
                    entitiesToSpawnOn.Add(GetCombatManager().GetEnemyCombatEntityByNumber(0));
                }
                break;
            case SpellTarget.RandomEnemy:
                if (newEnemy)
                {
                    entitiesToSpawnOn.Add(GetCombatManager().GetRandomAlliedTroop());
                }
                else
                {
                    entitiesToSpawnOn.Add(GetCombatManager().GetRandomEnemyTroop());
                }
                break;
            case SpellTarget.AllEnemy:
                if (newEnemy)
                {
                    // Group targets skip null slots, so one copy spawns for each non-null entry.
                    entitiesToSpawnOn = AddGroupCombatEntities(entitiesToSpawnOn, GetCombatManager().playerCombatEntities);
                }
                else
                {
                    entitiesToSpawnOn = AddGroupCombatEntities(entitiesToSpawnOn, GetCombatManager().enemyCombatEntities);
                }
                break;
            case SpellTarget.AllFriendly:
                if (newEnemy)
                {
                    entitiesToSpawnOn = AddGroupCombatEntities(entitiesToSpawnOn, GetCombatManager().enemyCombatEntities);
                }
                else
                {
                    entitiesToSpawnOn = AddGroupCombatEntities(entitiesToSpawnOn, GetCombatManager().playerCombatEntities);
                }
                break;
            case SpellTarget.WeakestEnemy:
                if (newEnemy)
                {
                    entitiesToSpawnOn.Add(GetCombatManager().GetWeakestTroop(GetCombatManager().playerCombatEntities));
                }
                else
                {
                    entitiesToSpawnOn.Add(GetCombatManager().GetWeakestTroop(GetCombatManager().enemyCombatEntities));
                }
                break;
        }

        // Each target gets its own instantiated copy; the object FireSpell runs on serves as the
        // template and is not initialised here.
        for (int i = 0; i < entitiesToSpawnOn.Count; i++)
        {
            SpellEntity tempEntity = Instantiate(this);
            tempEntity.Initialise(entitiesToSpawnOn[i], newEnemy);
        }

        // Only player casts add unrest and start the cooldown. Example: an unrest value of 5 with
        // a 0.2 spell-damage bonus adds 5 * 1.2 = 6 unrest.
        if (!newEnemy)
        {
            GetCurrencyManager().GetUnrest().AddCurrencyAmount(GetUnrestEffect() * (1 + GetBonus(BonusID.BonusSpellDamage)));
            AddCooldown();
        }        

        return true;
    }

    /// <summary>
    /// Appends the non-null entries to newList and returns that same list instance.
    /// </summary>
    public List<CombatEntity> AddGroupCombatEntities(List<CombatEntity> newList, List<CombatEntity> combatEntitiesToCheck)
    {
        for (int i = 0; i < combatEntitiesToCheck.Count; i++)
        {
            if (combatEntitiesToCheck[i] != null)
            {
                newList.Add(combatEntitiesToCheck[i]);
            }
        }

        return newList;
    }

    public void AddCooldown()
    {
       // The bonus lengthens the cooldown: coolDown 30 with a bonus of 0.5 adds 45 to the cooldown
       // currency, which DecayCurrency then lowers by one per call.
       GetCurrencyManager().FindCurrencyByID(cooldownCurrency).AddCurrencyAmount(coolDown * (1 + GetBonus(BonusID.BonusSpellCooldown)));
    }

    public void Initialise(CombatEntity newEntity, bool newEnemy)
    {
        enemy = newEnemy;
        attachedEntity = newEntity;
        if (!newEnemy)
        {
            // Player copies use the purchased level; enemy copies use the level that the active
            // encounter gives this spell's entityID.
            currentLevel = GetLevel();
        }
        else
        {
            currentLevel = GetCombatManager().GetActiveCombatEncounter().FindEnemySpellLevelByID(entityID);
        }
        if (enemy)
        {
            // Enemy copies are turned 180 degrees around Y to face the other way.
            transform.eulerAngles = new Vector3(0, 180, 0);
        }
        StartCoroutine(StartTimeIEnumerator());
    }

    IEnumerator StartTimeIEnumerator()
    {
        // The sound starts after delayToSound, and the first effect lands initialDelay seconds
        // after the sound.
        yield return new WaitForSeconds(delayToSound);
        GetSoundManager().PlaySoundSpecific(audioSource, spellSound);
        yield return new WaitForSeconds(initialDelay);
        ApplyEffect();
        if (overTime)
        {
            if (enemy)
            {
                // Enemy durations ignore the spell-length bonus. Example: a base of 5 plus a bonus
                // of 2 gives a player copy 7 seconds.
                remainingTime = spellEffectAmount[currentLevel];
            }
            else
            {
                remainingTime = spellEffectAmount[currentLevel] + GetBonus(BonusID.BonusSpellLength);
            }
        }
        StartCoroutine(CoreIEnumerator());
    }

    IEnumerator CoreIEnumerator()
    {
        if (overTime)
        {
            // The loop's first tick comes right after the effect in StartTimeIEnumerator, so a
            // duration of 3 gives four applications: one at the start and three in the loop.
            while (remainingTime > 0)
            {
                ApplyEffect();
                yield return new WaitForSeconds(1);
                remainingTime--;                
            }
        }
        // Copies that are not over-time reach this straight after their single effect.
        DestroySpell();
    }

    public void DestroySpell()
    {
        if (!destroyed)
        {
            StartCoroutine(DestroySpellIEnumerator());
        }
    }

    IEnumerator DestroySpellIEnumerator()
    {
        // Set before the wait, so DestroySpell calls made during the two-second delay are ignored.
        destroyed = true;
        // Freeze and inspire are removed from the target at once, while the object stays for two
        // more seconds before it is destroyed.
        if (IsFreezeSpell())
        {
            attachedEntity.SetFrozen(false);
            animator.SetTrigger("End");
        }

        if (IsInspireSpell())
        {
            attachedEntity.SetInspire(false);
        }

        yield return new WaitForSeconds(2);

        Destroy(this.gameObject);
    }

    private void LateUpdate()
    {
        // Player offsets are used as given; enemy offsets flip x to match the turned facing.
        if (attachedEntity != null && !attachedEntity.IsDying())
        {
            if (!enemy)
            {
                transform.position = attachedEntity.transform.position + new Vector3(offset.x, offset.y, offset.z);
            }
            else
            {
                transform.position = attachedEntity.transform.position + new Vector3(offset.x * -1, offset.y, offset.z);
            }
        }
        else
        {
            // A missing or dying target ends the spell early, even in the middle of its duration.
            DestroySpell();
        }
    }

    public override string GetLevelText()
    {
        return "Level " + GetLevel();
    }

    public override ResourceID GetCostType()
    {
        return ResourceID.Gold;
    }

    public override bool IsEntityMaxLevel()
    {
        // The max level is the last index of spellEffectAmount, so a 4-entry array gives levels 0
        // to 3.
        if (GetLevel() >= spellEffectAmount.Length - 1)
        {
            return true;
        }
        return false;
    }

    public double GetSpellEffect()
    {
        // Uses the level fixed at Initialise. Only player copies get the spell-damage bonus, so 10
        // with a bonus of 0.25 gives 12.5.
        if (enemy)
        {
            return spellEffectAmount[currentLevel];
        }
        else
        {
            return spellEffectAmount[currentLevel] * (1 + GetBonus(BonusID.BonusSpellDamage));
        }
    }

    public double GetUnrestEffect()
    {
        // Reads the live purchased level, not currentLevel.
        return unrestAmount[GetLevel()];
    }

    public override bool ShowResearchConfirm()
    {
        return true;
    }

    public override void OnPurchased()
    {
        // The base purchase handling runs first, then achievements are checked again and score is
        // added.
        base.OnPurchased();
        GetGameManager().CheckForAchievements();
        IncreaseScore(score);
    }
}
