// The Main scene's revolution: the options RevolutionUI lists while the people revolt (adverts that
// calm them, suppression for gems, flight through time) and the flee screen's double-credits offer.
using UnityEngine;

public static partial class MainScene
{
    static T Option<T>(string name, EntityID id, ResourceID costType, double cost, ResourceID rewardType, double amount) where T : RewardEntity
    {
        // Options hang on the revolution screen and start as once-per-revolution purchases.
        // Collecting them in revolutionEntities passes them to game.revolutionEntities when Build
        // copies the list.
        T option = Reward<T>(name, id, ui.revolutionUI, costType, cost, rewardType, amount);
        option.purchaseOption = PurchaseOption.purchaseOncePerRevolution;
        revolutionEntities.Add(option);
        return option;
    }

    static void Revolution()
    {
        RevolutionUI m = ui.revolutionUI;
        // The three adverts cost nothing and grant 30, 20 and 10 UnrestPercentage.
        m.ad1 = Option<AdReward>("Propaganda", EntityID.RevolutionAdvertise1, ResourceID.None, 0, ResourceID.UnrestPercentage, 30);
        m.ad2 = Option<AdReward>("Festival", EntityID.RevolutionAdvertise2, ResourceID.None, 0, ResourceID.UnrestPercentage, 20);
        m.ad3 = Option<AdReward>("Royal Speech", EntityID.RevolutionAdvertise3, ResourceID.None, 0, ResourceID.UnrestPercentage, 10);
        // Suppress and Flee replace the once-per-revolution limit that Option set with
        // PurchaseOption.None.
        Option<RewardEntity>("Suppress", EntityID.RevolutionSurpress, ResourceID.Gems, 50, ResourceID.UnrestPercentage, 50).purchaseOption = PurchaseOption.None;
        Option<RewardEntity>("Flee", EntityID.RevolutionFlee, ResourceID.None, 0, ResourceID.Reset, 0).purchaseOption = PurchaseOption.None;

        PrestigeUI prestige = ui.prestigeUI;
        // The double-credits offer costs 50 gems and is not an Option, so it stays out of
        // revolutionEntities.
        prestige.doublePresitge = Reward<RewardEntity>("DoubleCredits", EntityID.DoublePrestige, prestige, ResourceID.Gems, 50, ResourceID.DoublePrestigeBonus, 1);
    }
}
