/*
 * Grants a reward for watching an advert, or straight away when adverts have been removed; the
 * icon comes from the attached entourage member when one is set.
 */
using System;
using UnityEngine;

[Serializable]
public class AdReward: RewardEntity {
	public Entourage attachedEntourage;

	public override bool IsAdReward() {
		return true;
	}
	
	public override Sprite GetEntityIcon() {
		if(attachedEntourage!=null) {
			return attachedEntourage.GetEntityIcon();
		}
		return base.GetEntityIcon();
    }

	public override bool PurchaseEntity() {
		// Both paths need a possible purchase and today's allowance. For DoubleOfflineGold the
		// offline gold amount is cached first, and false is returned when no advert is ready.
		if(CanPurchaseAtLeastOnce()&& CanBePurchasedToday()) {
			// Check if adverts have been removed
	       if(GetCurrencyManager().AdvertsRemoved()) {
				// Advert have been removed, so just reward things
                if(rewardType == ResourceID.DoubleOfflineGold) {
			    	GetCurrencyManager().CacheOfflineGoldAmount();
		    	}
                PurchasedEntity(1);
                GetUIManager().ShowConfirmMessage(this,ConfirmUIID.GainedCurrency);
				return true;
            } else if (GetAdvertManager().IsAdReady()) {
                if(rewardType == ResourceID.DoubleOfflineGold) {
					GetCurrencyManager().CacheOfflineGoldAmount();
				}
				GetAdvertManager().ShowAdvert(this);
				return true;
			}
		}
		return false;
	}
}
