/*
 * Represents one purchasable look for a companion character, holding the animator override it
 * applies. Buying or pressing an owned skin makes it the character's active skin through
 * Entourage.SetNewActiveSkin. Cost type and amount come from an optional reward entity, defaulting
 * to none and zero.
 */
using UnityEngine;

public class EntourageSkin : ResearchEntity {
	public Entourage entourage;
	
	public AnimatorOverrideController skin;

	public RewardEntity rewardEntity;

	public bool fromPack;

	public override string GetEntityName() {
		return entityName;
	}
	public override string GetEntityDesc() {
		return entityDesc;
	}

	public override void PurchasedEntity(double amount) {
		SetLevel (1);

		// Only an unlocked skin becomes active; after SetLevel(1) this depends on the base unlock
		// rules.
		if (IsUnlocked ()) {
			entourage.SetNewActiveSkin (entityID);
		}

		if (rewardEntity != null) {
			if (rewardEntity.costType == ResourceID.Gems) {
				GetUIManager ().ShowEntourageCharacterUI (entourage);
			}
		}

		// Recomputes bonuses after every purchase.
		GetResearchManager ().UpdateAllBonusValues ();
	}

	public RewardEntity GetRewardEntity() {
		return rewardEntity;
	}

	public void PressSkinButton() {
		if (IsUnlocked ()) {
			entourage.SetNewActiveSkin (entityID);
		} else {
			// Locked skins from a pack open a shop tab; others open their reward panel if one
			// exists.
			if (fromPack) {
				GetUIManager ().ShowShopUI (4);
			} else {
				if (rewardEntity != null) {
					rewardEntity.PressPanelButton ();
				}	
			}
		}
	}

	public AnimatorOverrideController GetSkin() {
		return skin;
	}

	public override ResourceID GetCostType() {
		if (GetRewardEntity () != null) {
			return GetRewardEntity ().costType;
		}

		return ResourceID.None;
	}

	public override double GetCostAmount() {
		if (GetRewardEntity () != null) {
			return GetRewardEntity ().GetCostAmount ();
		} else {
			return 0;
		}
	}
}
