/*
 * Owns three spell buildings. It fires a building's chosen spell, resets the first two linked
 * spells of each building to level 0 on manager reset, and reports the total of maxed spells
 * across all three to achievements.
 */
using UnityEngine;

public class SpellManager : Manager {

	public SpellGenBuilding spellBuilding1;
	public SpellGenBuilding spellBuilding2;
	public SpellGenBuilding spellBuilding3;

	public override void ResetManager(){

		// Only linked spells 0 and 1 of each building are reset.
		spellBuilding1.GetLinkedEntity(0).SetLevel(0);
		spellBuilding1.GetLinkedEntity(1).SetLevel(0);

		spellBuilding2.GetLinkedEntity(0).SetLevel(0);
		spellBuilding2.GetLinkedEntity(1).SetLevel(0);

		spellBuilding3.GetLinkedEntity(0).SetLevel(0);
		spellBuilding3.GetLinkedEntity(1).SetLevel(0);
	}

	public void FireSpell1(){
		FireSpell(spellBuilding1);
	}

	public void FireSpell2(){
		FireSpell(spellBuilding2);
	}

	public void FireSpell3(){
		FireSpell(spellBuilding3);
	}

	public void FireSpell(SpellGenBuilding spellGenBuilding){
		// The chosen entity must be a SpellEntity, or the cast throws.
		SpellEntity spellEntity = (SpellEntity)spellGenBuilding.GetChosenEntity();
		spellEntity.FireSpell(false);
	}

	public override void CheckForAchievements(){
		base.CheckForAchievements();
		CalculateNumberOfMaxedSpells();
	}

	public void CalculateNumberOfMaxedSpells(){
		int total = 0;
		total += spellBuilding1.CalculateTotalMaxed();
		total += spellBuilding2.CalculateTotalMaxed();
		total += spellBuilding3.CalculateTotalMaxed();

		// The summed count goes to the maxed-spell achievement, e.g. 2 + 0 + 1 = 3.
		GetAchievementManager().IncreaseAchievementValue(EntityID.AchievementMaxSpell, total);
	}
}
