/*
 * Fills the upgrade confirmation texts for a combat unit, comparing its current level with the
 * next as "current > next" for damage, health and unit cost. It also shows the unit's range and
 * targeting rule.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmCombatPanel : GameClass {
	
    public Text combatDamage;
    public Text combatHealth;
    public Text combatRange;
    public Text combatUnrest;
	public Text combatTarget;

	public void UpdatePanel(CombatEntity combatEntity)
	{
		string dmgString = ConvertNumberToNiceNumber(combatEntity.GetBaseMaxDamage(combatEntity.GetLevel())) + " > " + ConvertNumberToNiceNumber(combatEntity.GetBaseMaxDamage(combatEntity.GetLevel() + 1));
		string healthString = ConvertNumberToNiceNumber(combatEntity.GetBaseMaxHealth(combatEntity.GetLevel())) + " > " + ConvertNumberToNiceNumber(combatEntity.GetBaseMaxHealth(combatEntity.GetLevel() + 1));
		string rangeString = "Range: " + ConvertNumberToNiceNumber(combatEntity.attackRange);
		// The unrest row shows GetUnitCost, the same value CombatButton shows as cost.
		string unrestString = ConvertNumberToNiceNumber(combatEntity.GetUnitCost(combatEntity.GetLevel())) + " > " + ConvertNumberToNiceNumber(combatEntity.GetUnitCost(combatEntity.GetLevel() + 1));

		combatDamage.text = dmgString;
		combatHealth.text = healthString;
		combatRange.text = rangeString;
		combatUnrest.text = unrestString;
		combatTarget.text = GetTargetText(combatEntity);
	}

	/// <summary>
	/// Only Necromancer and Assassin have special targeting; every other entity gets the
	/// first-enemy text.
	/// </summary>
	public string GetTargetText(CombatEntity combatEntity)
	{
		if(combatEntity.entityID == EntityID.Necromancer)
		{
			return "Targets Random Enemy";
		}
		else if(combatEntity.entityID == EntityID.Assassin)
		{
			return "Targets Second Enemy";
		}
		return "Targets First Enemy";
	}
}
