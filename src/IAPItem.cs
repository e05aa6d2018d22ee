/*
 * Describes one in-app store package and turns a completed purchase into game rewards. Its price
 * text comes from the IAP manager by inAppid, and PurchaseEntity only asks that manager to start
 * the purchase; ClaimReward is called back later to grant the rewards. Non-consumable items write
 * an unlock flag to save data keyed by saveString, which AlreadyUnlocked reads so they are not
 * granted twice.
 */
using UnityEngine;

public class IAPItem : GameEntity {

	private string amazonPrice = string.Empty;
	public string title;
	public string desc;
	public string promotionalText;
	public string inAppid;
	public bool consumable = true;
	public RewardEntity[] rewards;
	public bool overrideDescWithGoldAmount = false;
	public string saveString;

	public override string GetCostString ()
	{
		return GetIAPManager ().GetPackagePrice (GetIAPItem ().inAppid);
	}

	public override string GetEntityDesc ()
	{
		if (overrideDescWithGoldAmount) {
			// Uses the first reward's amount, so rewards must hold at least one entry.
			return "Gain the Golden Manager for 1h and gain " + ConvertNumberToNiceNumber (GetFirstRewardEntity ().GetRewardAmount ()) + " Gold instantly.";
		} else if (GetFirstRewardEntity () != null) {
			if (GetFirstRewardEntity ().rewardType == ResourceID.Gold) {
				return GetFirstRewardEntity ().GetEntityDesc ();
			}
		}
		return base.GetEntityDesc ();
	}

	public void SetAmazonPrice (string newPrice)
	{
		amazonPrice = newPrice;
	}

	public string GetAmazonPrice ()
	{
		return amazonPrice;

	}

	public void SetSaveString()
	{
		GetSaveManager ().SaveData ("IAP" + saveString + "Unlocked", 1);
	}

    public bool AlreadyUnlocked()
    {
		// Consumables can be bought again and again, so they never count as unlocked.
		if (consumable)
			return false;

        if ( GetSaveManager().GetSaveData("IAP" + saveString + "Unlocked")==1)
        {
			return true;
        }
		
        return false;
    }

	public RewardEntity GetFirstRewardEntity()
	{
		return rewards [0];
	}

	public void ClaimReward()
	{
		bool firstPurchase =false;
		// Rewards and the confirmation message only follow when the non-consumable flag was not
		// already set.
		if (!AlreadyUnlocked()) {
			for (int i = 0; i < rewards.Length; i++) {
				rewards [i].PurchasedEntity (0);
			}
			firstPurchase = true;
		}

		if (!consumable) {
			SetSaveString ();
		}

		if (firstPurchase) {
			GetUIManager ().ShowConfirmMessage (this, ConfirmUIID.IAPPurchase);
		}

	}

	public override bool PurchaseEntity ()
	{

		GetIAPManager().PurchasePackage (inAppid);

		return true;
	}

	public IAPItem GetIAPItem()
	{
		return this;
	}

	public override bool IsIAP ()
	{
		return true;
	}

}
