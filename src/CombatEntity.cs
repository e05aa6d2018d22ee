/*
 * One soldier or enemy unit on the battlefield: it sets up its stats, walks to its slot, picks a
 * target, attacks on a timer and dies. Initialize places the unit and calls SetUpStats. For
 * enemies that reads the level and stat boost from the active encounter; for players it applies
 * bonuses to the per-level base arrays. The results are cached and current health starts at the
 * maximum. TryToAttack checks range, state and target, then Attack or Special starts
 * AttackCooldown, which deals damage after a delay and clears the attacking flag. Death plays out
 * over two seconds before the manager drops the unit and the object is destroyed.
 */
using UnityEngine;
using System.Collections;
using System;

public class CombatEntity : GameEntity {

	public Vector2 targetDestination = new Vector2(0, 0);
	public Vector2 offset;
	public Animator animator;
	public bool faceLeft;
	public string longDesc;

    public bool enemy;
    private bool moving;
    private bool attacking;
    public float attackSpeed = 0.5f;
    public float specialSpeed = 0.5f;
    private int soldierNumber;
    /// <summary>
    /// Written by SetUpStats, and GetMaxHealth and GetDamage return these cached values. Bonus
    /// changes therefore take effect only when stats are set up again.
    /// </summary>
    public double cachedMaxHealth;
    private double currentHealth;
    public double cachedDamage;
    /// <summary>
    /// These arrays are indexed by level, and the length of baseMaxHealth also sets the max level.
    /// </summary>
    public  double[] baseMaxHealth;
    public double[] baseDamage;
    public double[] unitCost;
    public int attackRange;
    public AudioSource audioSource;
    private bool dying;
    public ConversationEntity conversationEntity;
    HealthBar healthBar;
    public float timeTillHit = 0.2f;
    bool frozen;
    bool inspire;
    public AudioClip attackSound;
    public AudioClip deathSound;
    public AudioClip summonSound;
    public AudioClip specialSound;
    public AnimatorOverrideController enemyOverride;
    public EntityID achievementID;
	public double scoreAmount;
	public double scoreForPurchase;

	public override string GetLevelText ()
	{
        if (IsEntityMaxLevel()) {
            return "Maxed";
        }
        return "Level " + GetLevel();
    }

	/// <summary>
	/// A purchase advances the troop-upgrade tutorial, reports the new level to this unit's
	/// achievement and adds the purchase score.
	/// </summary>
	public override void OnPurchased()
	{
		base.OnPurchased ();
		GetTutorialTextManager().ProgressTutorial(TutorialTextID.UpgradeTroops);
		GetAchievementManager().IncreaseAchievementValue(achievementID, GetLevel());
		IncreaseScore(scoreForPurchase);
	}


    public override string GetLongDesc()
    {
        return longDesc;
    }

    /// <summary>
    /// Restores a tenth of max health, capped by SetCurrentHealth. Example: 95 of 100 ends at 100,
    /// not 105.
    /// </summary>
    public void Heal() {
        double addHeal = GetMaxHealth() / 10d;
        SetCurrentHealth(addHeal + GetCurrentHealth());
    }
    /// <summary>
    /// Freezing disables the animator so the unit halts mid-animation; CanAttack and AttackCooldown
    /// also check the flag.
    /// </summary>
    public void SetFrozen(bool state) {
        frozen = state;
        if (frozen) {
            if (animator != null) {
                animator.enabled = false;
            }
        } else {
            if (animator != null) {
                animator.enabled = true;
            }
        }
    }
    public void SetInspire(bool state) {
        inspire = state;
    }

    public bool IsFrozen() {
        return frozen;
    }
    public bool IsInspire() {
        return inspire;
    }

    /// <summary>
    /// Links bar and unit both ways and draws the bar at the current health.
    /// </summary>
    public void AttachHealthBar (HealthBar newHealthBar) {
        healthBar = newHealthBar;
        healthBar.AttachCombatEntity(this);
        if (healthBar != null) {
            healthBar.UpdateProgressBar(currentHealth, GetMaxHealth());
        }
    }

    /// <summary>
    /// Scales the per-level cost by the morale cost bonus. Example: 100 with a 0.2 bonus costs 120.
    /// </summary>
    public double GetUnitCost(int level) {
        return unitCost[level] * (1 + GetBonus(BonusID.BonusSoldierMoraleCost));
    }

    public double GetDamage() {
        return cachedDamage;
    }
    
    public double GetMaxHealth()
    {
        return cachedMaxHealth;
    }

    public double GetCurrentHealth() {
        return currentHealth;
    }

    public int GetSoldierNumber(){
        return soldierNumber;
    }

    /// <summary>
    /// A value above max is capped by calling again with the max, and both calls refresh the bar.
    /// Values at or below zero are kept; DamageEntity uses them to trigger death.
    /// </summary>
    public void SetCurrentHealth(double amount) {
        currentHealth = amount;
        if (currentHealth > GetMaxHealth()) {
            SetCurrentHealth(GetMaxHealth());
        }
        if (healthBar != null) {
            healthBar.UpdateProgressBar(currentHealth, GetMaxHealth());
        }
    }

    /// <summary>
    /// The start position is also the target. Enemies face left and swap to the enemy animator
    /// override when one is set.
    /// </summary>
    public void Initialize (Vector2 startPosition, bool isEnemy, int newSoldierNumber)
    {
        transform.position = startPosition;
        targetDestination = startPosition;
        enemy = isEnemy;
        faceLeft = enemy;
        soldierNumber = newSoldierNumber;
        SetUpStats(isEnemy);
        if (enemy) {
            if (enemyOverride != null) {
                animator.runtimeAnimatorController = enemyOverride;
            }
        }
        PlaySound(summonSound);
    }

    public double GetBaseMaxHealth(int level)
    {
        return baseMaxHealth[level];
        
    }

    public double GetBaseMaxDamage (int level)
    {
        return baseDamage[level];
    }

    /// <summary>
    /// Enemy stats use the encounter's level for this id times its stat boost. Player stats add
    /// unit and general bonuses to a base multiplier of 1. Example: a level-2 Sniper with base
    /// damage 10, sniper bonus 0.3 and damage bonus 0.2 deals 10 * 1.5 = 15.
    /// </summary>
    public void SetUpStats(bool enemy) {

        if (enemy)
        {
            int levelToBe = GetCombatManager().GetActiveCombatEncounter().GetLevelOfUnit(entityID);
            float statBoost = GetCombatManager().GetActiveCombatEncounter().GetStatBoost();
            cachedMaxHealth = GetBaseMaxHealth(levelToBe) * statBoost;
            cachedDamage = GetBaseMaxDamage(levelToBe) * statBoost;
		} else {
			int level = GetLevel ();
			double damageAdd = 1;
			double healthAdd = 1;
			switch (entityID) {
			case EntityID.Miltia:
				damageAdd += GetBonus(BonusID.BonusMilitiaDamage);
				break;
			case EntityID.Sniper:
				damageAdd += GetBonus(BonusID.BonusSniperDamage);
				break;
			case EntityID.Glutton:
				healthAdd += GetBonus(BonusID.BonusGluttonHealth);
				break;
			case EntityID.Assassin:
				damageAdd += GetBonus(BonusID.BonusAssassinDamage);
				break;
			case EntityID.Necromancer:
				damageAdd += GetBonus(BonusID.BonusNecromancerDamage);
				break;
			}
			damageAdd += GetBonus(BonusID.BonusDamage);
			healthAdd += GetBonus(BonusID.BonusHealth);
			cachedDamage = GetBaseMaxDamage (level) * damageAdd;
			cachedMaxHealth = GetBaseMaxHealth (level) * healthAdd;

        }
        currentHealth = GetMaxHealth();
    }

    /// <summary>
    /// Enemies look among player units and players among enemies, by slot number.
    /// </summary>
    public CombatEntity GetOpponentsCombatEntityByNumber (int i)
    {
        if (enemy) {
            return GetCombatManager().GetPlayerCombatEntityByNumber(i);
        } else {
            return GetCombatManager().GetEnemyCombatEntityByNumber(i);
        }
    }

    /// <summary>
    /// Only units whose soldier number is at most attackRange attack; with attackRange 1, slots 0
    /// and 1 fight.
    /// </summary>
    public void TryToAttack()
    {
        if (GetSoldierNumber() <= attackRange) {
            if (CanAttack()) {
                CombatEntity opponent = FindOpponent();
                if (opponent != null) {
                    if (opponent.CanBeAttacked()) {
                        if (ShouldDoSpecialAttack()) {
                            Special(opponent);
                        } else {
                            Attack(opponent);
                        }
                    }
                }
            }
        }
    }

    public bool CanAttack()
    {
        if ((!IsMoving() && !IsDying()) && !IsAttacking() && !IsFrozen()) {

            return true;
        }
        
        return false;
    }
    /// <summary>
    /// Attacking or frozen units can still be hit; only moving or dying units cannot.
    /// </summary>
    public bool CanBeAttacked () {
        if ((!IsMoving() && !IsDying()))
        {
            return true;
        }

        return false;
    }

    public bool AttacksRandomEnemy()  {
        if (IsMage()) {
            return true;
        }
        return false;
    }

    public bool AlwaysAttackFirstEnemy() {
        if (IsAssassin()) {
            return false;
        }
        return true;
    }

    public bool IsAssassin () {
        if (entityID == EntityID.Assassin) {
            return true;
        }
        if (entityID == EntityID.OrcAssassin) {
            return true;
        }
        return false;
    }

    public bool IsMage () {
        if (entityID == EntityID.Wizard) {
            return true;
        }
        if (entityID == EntityID.Necromancer) {
            return true;
        }
        if (entityID == EntityID.OrcMage) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// An assassin in slot 1 uses its special when the opposing slot 1 is empty.
    /// </summary>
    public bool ShouldDoSpecialAttack()
    {
        if (IsAssassin()) {
            if (GetSoldierNumber() == 1) {
                CombatEntity opponent = GetOpponentsCombatEntityByNumber(1);
                if (opponent == null) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Mages pick a random opposing unit. Assassins in slot 1 target the opposing slot 1, or slot 0
    /// when it is empty. All others target slot 0.
    /// </summary>
    public CombatEntity FindOpponent()
    {

        if (AttacksRandomEnemy()) {
            if (enemy) {
                return GetCombatManager().GetRandomAlliedTroop();
            } else { 
                return GetCombatManager().GetRandomEnemyTroop();
            }
        }

        if (AlwaysAttackFirstEnemy())
        {
            return GetOpponentsCombatEntityByNumber(0);
        } else {
            if (GetSoldierNumber() == 1)
            {
                CombatEntity opponent = GetOpponentsCombatEntityByNumber(1);
                if (opponent == null)
                {
                    return GetOpponentsCombatEntityByNumber(0);
                } else {
                    return opponent;
                }
            } else {
                return GetOpponentsCombatEntityByNumber(0);
            }
        }
    }

    /// <summary>
    /// Changing slot also walks the unit to that slot's position.
    /// </summary>
    public void ChangePlayersPosition(int newNumber) {
        soldierNumber = newNumber;
        MoveUnitToPosition();
    }

    public void AnimateTrigger (string animationName)
    {
        animator.SetTrigger(animationName);
    }

    public void AnimateBool (string animationName, bool state)
    {
        animator.SetBool(animationName, state);
    }

    public void Attack(CombatEntity opponent)
    {
        AnimateTrigger("Attack");
        attacking = true;
        StartCoroutine(AttackCooldown(false, opponent));
    }

    public void PlaySound(AudioClip newSound)
    {
        GetSoundManager().PlaySoundSpecific(audioSource, newSound);
    }

    /// <summary>
    /// For player units, a positive damage boost currency doubles damage. A roll below 1 plus the
    /// critical bonus, out of 100, triples it. Inspire then adds 25% on either side. Example: 10
    /// damage with boost, crit and inspire gives 10 * 2 * 3 * 1.25 = 75.
    /// </summary>
    public double GetDamageWithCritChance (double tempDamage)
    {
        float chanceOfCrit = UnityEngine.Random.Range(0f, 100f);
        if (!enemy) {
            if (GetCurrencyManager().GetFiftyPercentDamageBoost().GetCurrencyAmount() > 0) {
                tempDamage *= 2;
            }

            if (chanceOfCrit < 1 + GetBonus(BonusID.BonusCriticalDamage)) {
                tempDamage *= 3;
            }
        }
        if (IsInspire())
        {
            tempDamage *= 1.25d;
        }
        return tempDamage;
    }

    public void Special(CombatEntity opponent) {

        AnimateTrigger("Special");
        attacking = true;
        StartCoroutine(AttackCooldown(true, opponent));
    }

    public void DamageEntity(double damageToDo) {
        SetCurrentHealth(GetCurrentHealth() - damageToDo);
        if (GetCurrentHealth() <= 0) {
            Death();
        }
    }

    /// <summary>
    /// Waits 1.3 seconds for a special or timeTillHit for a normal hit. It then deals damage,
    /// doubled for a special, unless this unit is dying or frozen. It then waits out the rest of
    /// specialSpeed or attackSpeed. Attacking stays true throughout, which blocks CanAttack.
    /// </summary>
    IEnumerator AttackCooldown (bool special, CombatEntity opponent) {
        if (special)
        {
            yield return new WaitForSeconds(1.3f);
        } else
        {
            yield return new WaitForSeconds(timeTillHit);
        }
        if (!dying && !IsFrozen() & opponent != null)
        {
            if (special)
            {
                PlaySound(specialSound);
                opponent.DamageEntity(GetDamageWithCritChance(GetDamage() * 2));
            }
            else
            {
                PlaySound(attackSound);
                opponent.DamageEntity(GetDamageWithCritChance(GetDamage()));
            }
            if (special) {
                yield return new WaitForSeconds(specialSpeed - 1.3f);
            } else {
                yield return new WaitForSeconds(attackSpeed - timeTillHit);
            }
        }
        attacking = false;
    }

    /// <summary>
    /// The dying flag makes repeat calls do nothing and stops attacks and targeting. Unfreezing
    /// re-enables the animator so the death animation plays.
    /// </summary>
    public void Death () {
        if (!dying) {
            dying = true;
            PlaySound(deathSound);
            AnimateTrigger("Dead");
            if (enemy)
            {
                GetAchievementManager().IncreaseAchievementValue(EntityID.AchievementKillEnemeies, 1);
            }
            SetFrozen(false);
            SetInspire(false);
            StartCoroutine(DeathIEnumerator());
        }
    }

    /// <summary>
    /// After one second the unit leaves the manager's list and the soldier UI refreshes. After
    /// another second an enemy kill adds score and lets the manager check whether all enemies are
    /// gone.
    /// </summary>
    IEnumerator DeathIEnumerator() {
        yield return new WaitForSeconds(1);
        GetCombatManager().RemoveFromList(soldierNumber, enemy);
        GetUIManager().buildingUI.UpdateSoldiers();
        yield return new WaitForSeconds(1);
        if (enemy)
        {
            IncreaseScore(scoreAmount);
            GetCombatManager().CheckEnemyHasBeenDestroyed();
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Faces the direction of travel while walking; StopMoving restores the side's normal facing.
    /// </summary>
    public void MoveEntourage (Vector2 newPosition)
    {
        targetDestination = newPosition + offset;
		AnimateBool ("Moving", true);
        AnimateTrigger("Move");
        moving = true;
        if (transform.position.x < targetDestination.x) {
            FaceRight();
        } else {
            FaceLeft();
        }
    }

    private void StopMoving()
    {
        AnimateBool("Moving", false);
        moving = false;
        FaceNormalPositions();
    }

    void FaceLeft() {

        transform.eulerAngles = new Vector3(0f, 0f, 0f);
    }
    public bool IsMoving() {
        return moving;

    }

    public bool IsAttacking() {
        return attacking;
    }

    public bool IsDying () {
        return dying;
    }

    void FaceRight()
    {
        transform.eulerAngles = new Vector3(0f, 180f, 0f);
    }

    void FaceNormalPositions() {
        if (faceLeft)
        {
            FaceLeft();
        }
        else
        {
            FaceRight();
        }
    }

    /// <summary>
    /// Always moves left in local space at 3 units per second. FaceRight turns the unit 180 degrees
    /// about y, which points local left to world right, so this one method covers both directions.
    /// </summary>
    void Move() {
        transform.Translate(Vector2.left * Time.deltaTime * 3);
    }

    /// <summary>
    /// Walking stops on the frame the unit reaches or crosses the target x.
    /// </summary>
    void Update()
    {
        if (moving) {
            if (transform.position.x < targetDestination.x)
            {
                Move();
                if (transform.position.x >= targetDestination.x)
                {
                    StopMoving();
                }
            }
            if (transform.position.x > targetDestination.x)
            {
                Move();
                if (transform.position.x <= targetDestination.x)
                {
                    StopMoving();
                }
            }
        }
    }

    /// <summary>
    /// Enemies stand at building x + 0.5 + (number - 1), and players mirror that on the other side.
    /// Example: player soldier 2 stands at x - 1.5.
    /// </summary>
    public void MoveUnitToPosition() {
        float battlePosition = GetCombatManager().GetActiveCombatEncounter().GetLinkedBuildingEntity().transform.position.x;
        float toMove = battlePosition + .5f + (soldierNumber - 1);
        if (!enemy) {
            toMove = battlePosition - .5f - (soldierNumber - 1);
        }
        MoveEntourage(new Vector2(toMove, 0f));
    }

	/// <summary>
	/// The max is the last base-array index: with 5 entries, level 4 is max.
	/// </summary>
	public override bool IsEntityMaxLevel ()
	{
        if (GetLevel() + 1 >= GetMaxLevel())
        {
            return true;
        }
        return false;
    }

    public override bool ShowCombatConfirm()
    {
        return true;
    }

	public override int GetMaxLevel ()
	{
        return baseMaxHealth.Length;
    }

	/// <summary>
	/// Achievements count levels only up to that last index.
	/// </summary>
	public override int GetMaxLevelForAchievements ()
	{
        return GetMaxLevel() - 1;
    }
}
