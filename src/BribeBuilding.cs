/*
 * A building that is bought again and again to lower unrest. Each purchase raises its level by one
 * and subtracts the bribe amount from the unrest currency, and its price is based on the next
 * level. It never reports max level, opens the choice panel rather than the upgrade panel, and
 * starts a conversation at level 1.
 */
using UnityEngine;

public class BribeBuilding : BuildingEntity 
{
	public double unrestToRemove;

	const float costModifier = 30f;

	public override void PurchasedEntity(double amount)
	{
		SetLevel (GetLevel () + 1);

		// The negated amount is added rather than subtracted. For example, unrestToRemove 5 plus a
		// bonus of 2 removes 7 unrest.
		GetCurrencyManager().GetUnrest ().AddCurrencyAmount(-1f * GetBribeAmount());
	}

	public override double GetCostAmount ()
	{
		// The price uses the level about to be reached (current + 1), scaled from the base cost
		// with modifier 30.
		return costAmount[0] * GetModifier (GetLevel() + 1, costModifier);
	}

	#region Bribe Building
	public double GetBribeAmount()
	{
		// The bonus raises the base amount, so upgrades that grant BonusUnrestPerBribe make every
		// later bribe remove more.
		return unrestToRemove + GetBonus(BonusID.BonusUnrestPerBribe);
	}
	#endregion

	#region Text
	public override string GetUpgradeName()
	{
		return "Bribe?";
	}

	public override string GetUpgradeDesc ()
	{
		return "Bribe this citizen for -" + GetBribeAmount () + " unrest.";
	}

	public override Sprite GetEntityIcon ()
	{
		return entityIcon [0];
	}

	public override bool ShowChoicePanel ()
	{
		return true;
	}

	public override bool ShowBuildingUpgradePanel ()
	{
		return false;
	}

	public override void PressCoreButton ()
	{
		PurchaseEntity ();
	}

	public override bool IsEntityMaxLevel ()
	{
		return false;
	}

	public override string GetLevelText ()
	{
		return "Not upgradable";
	}

	public override string GetCategoryText ()
	{
		return "Bribe this person to reduce unrest by -" + GetBribeAmount () + ".";
	}

	public override Villager GetVillager ()
	{
		return initialVillager;
	}

	public override void OnPurchased ()
	{
		// Only level 1 starts the conversation, so later bribes, which push the level higher, do
		// not restart it.
		if (GetLevel() == 1) 
		{
			GetConversationManager ().StartChangeConversation ();
		}
	}

	public override void ShowVillagers ()
	{
		ShowInitialVillager (true);
	}
	#endregion
}
