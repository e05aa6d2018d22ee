/*
 * A statue whose description appends the gold bonus of its linked research's next level as a
 * percentage.
 */
using UnityEngine;

public class StatueBuilding : BuildingEntity {

	public override string GetEntityDesc(){
		ResearchEntity researchEntity = (ResearchEntity)GetLinkedEntityToPurchase();

		double bonusAmount = 0;
		// A next level past the table uses the last entry, e.g. level 1 with bonuses {0, 0.05,
		// 0.1} reads 0.1 and shows +10%; level 2 also shows +10%.
		if (researchEntity.GetLevel()+1 >= researchEntity.bonusAmount.Length){
			bonusAmount = researchEntity.bonusAmount[researchEntity.bonusAmount.Length-1];
		} else {
			bonusAmount = researchEntity.bonusAmount[researchEntity.GetLevel()+1];
		}

		return entityDesc + " (+"+ (bonusAmount * 100).ToString("N0") +  "% Gold all sources)";
	}

	public override string GetEntityName(){
		return entityName;
	}

	public override string GetCategoryText(){
		return "This statue boosts gold generation.";
	}
}
