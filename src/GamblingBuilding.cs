/*
 * Acts as a normal upgradable building until it reaches max level, and then becomes the entry to
 * the gambling hall. At max level the core button opens the gamble screen, the choice panel is
 * shown, and a purchase starts a spin instead of an upgrade.
 */
using UnityEngine;

public class GamblingBuilding : BuildingEntity {

    public const double prize = 1000;

    //The Ad reward for gamble tokens
    public RewardEntity rewardEntity;

    public void PressGambleButton()
    {
        rewardEntity.PurchaseEntity();
    }

    public override void PressCoreButton()
    {
        if (IsEntityMaxLevel())
        {
            GetUIManager().ShowGamblePanel();
        }
        else
        {
            // Below max level, the upgrade confirmation targets GetActiveBuilding(), not this
            // instance.
            GetUIManager().ShowConfirmMessage(GetActiveBuilding(), ConfirmUIID.UpgradeEntity);
        }
    }

    public override bool ShowChoicePanel()
    {
        if(IsEntityMaxLevel())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A fixed base amount of 10000 for this building.
    /// </summary>
    public override double GetGamblingBaseAmount()
    {
        return 10000;
    }

    public override string GetUpgradeDesc()
    {
        if(IsEntityMaxLevel())
        {
            return "Here you can con your citizens out of their cash, cha-ching.";
        }

        return base.GetUpgradeDesc();
    }

    public override string GetCategoryText()
    {
        return "This building has not been revolutionized. It produces nothing.";
    }

    public override string GetUpgradeName()
    {
        return "Enter Gambling Hall?";
    }

    /// <summary>
    /// Purchases at max level go to gambleUI.PressGambleButton, which ignores the call while a spin
    /// is running.
    /// </summary>
    public override void PurchasedEntity(double amount)
    {
        if(IsEntityMaxLevel())
        {
            GetUIManager().gambleUI.PressGambleButton();
        }
        else
        {
            base.PurchasedEntity(amount);
        }
    }

    public override bool IsQuestable()
    {
        return true;
    }
}
